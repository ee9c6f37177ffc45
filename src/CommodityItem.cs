/*
 * Shop entry for a stackable item: it fills its labels, picture and weapon tags from the assigned
 * item and sells one unit per buy. Buying checks money and stock, charges the price, adds the unit
 * to the player, lowers the shown stock, records the purchase and hides the entry when stock runs
 * out. Holding the buy button repeats the purchase: Update triggers onBuyClicked after 0.7 s of
 * hold and then about every 0.1 s while held. The inherited hover timer drives a weapon
 * description panel, and the button's enter and exit handlers stop and restart that timer.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;


public class CommodityItem : CommodityBase
{
    public Text m_NameT = null;
    public Text m_NumberT = null;
    public Text m_PriceT = null;

    public Image m_Perview = null;

    public Image m_LevelTagSmall = null;
    public Image m_LevelTagMiddle = null;
    public Image m_LevelTagBig = null;

    public Image m_DamageTypeK = null;
    public Image m_DamageTypeExplosion = null;
    public Image m_DamageTypeEnergy = null;

    /// <summary>
    /// Optional callback raised after each successful purchase.
    /// </summary>
    public Callback OnBuy = null;

    private Item m_CommodityItem = null;

    /// <summary>
    /// Seconds the buy button has been held, driving the repeated purchase in Update.
    /// </summary>
    private float m_DownTimeCount = 0.0f;
    private bool m_IsDown = false;

    public Item Item
    {
        get
        {
            return m_CommodityItem;
        }
        set
        {
            // A null assignment is ignored and leaves the current item and labels in place.
            if(value == null)
            {
                return;
            }
            m_CommodityItem = value;

            m_NameT.text = m_CommodityItem.Name;
            m_NumberT.text = m_CommodityItem.m_Number.ToString();
            m_PriceT.text = m_CommodityItem.m_Price.ToString();

            // The picture is loaded from Resources by the item's path; preserveAspect keeps it
            // from being stretched.
            m_Perview.sprite = Resources.Load<Sprite>(m_CommodityItem.Perview);
            m_Perview.preserveAspect = true;

            // Only weapons touch the tags: all six are hidden, then one level tag and one
            // damage-type tag are shown. Non-weapon items leave the tags as they were.
            if(ItemFactory.Instance.IsWeapon(m_CommodityItem.m_Type))
            {
                m_LevelTagSmall.gameObject.SetActive(false);
                m_LevelTagMiddle.gameObject.SetActive(false);
                m_LevelTagBig.gameObject.SetActive(false);

                m_DamageTypeK.gameObject.SetActive(false);
                m_DamageTypeExplosion.gameObject.SetActive(false);
                m_DamageTypeEnergy.gameObject.SetActive(false);

                Weapon weapon = m_CommodityItem as Weapon;
                switch (weapon.m_Level)
                {
                    case Weapon.Level.LEVEL_SMALL:
                        m_LevelTagSmall.gameObject.SetActive(true);
                        break;
                    case Weapon.Level.LEVEL_MIDDLE:
                        m_LevelTagMiddle.gameObject.SetActive(true);
                        break;
                    case Weapon.Level.LEVEL_BIG:
                        m_LevelTagBig.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }

                switch (weapon.m_DamageType)
                {
                    case Weapon.DamageType.TYPE_KINETIC:
                        m_DamageTypeK.gameObject.SetActive(true);
                        break;
                    case Weapon.DamageType.TYPE_ENERGY:
                        m_DamageTypeEnergy.gameObject.SetActive(true);
                        break;
                    case Weapon.DamageType.TYPE_EXPLOSION:
                        m_DamageTypeExplosion.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }


            }
           



        }


    }


    public override void onBuyClicked()
    {
        // Money is checked before stock, so a sold-out entry the player can't afford reports lack
        // of money.
        if(Player.Instance.Money < m_CommodityItem.m_Price)
        {
            MessageShow.Instance.Messaage("你钱不够");
            return;
        }
        if (m_CommodityItem.m_Number <= 0)
        {
            MessageShow.Instance.Messaage("已经一点都没有了！");
            return;
        }
        Player.Instance.Money -= m_CommodityItem.m_Price;
        // One unit is added per call, whatever the item's stack size.
        Player.Instance.addItem(m_CommodityItem.m_Type,1);
        MessageShow.Instance.Messaage("已将\"" + m_CommodityItem.Name + "\"放入仓库");
        m_CommodityItem.m_Number -= 1;
        m_NumberT.text = m_CommodityItem.m_Number.ToString();

        //记录玩家已经购买的东西
        Player.Instance.ShopBuyItem(m_CommodityItem.m_Number * 1000 + m_CommodityID);

        // A sold-out entry hides itself.
        if(m_CommodityItem.m_Number <= 0)
        {
            gameObject.SetActive(false);
        }

        if(OnBuy != null)
        {
            OnBuy();
        }
    }


    protected override void Update()
    {
        base.Update();
        // 按下按钮
        if (m_IsDown)
        {
            m_DownTimeCount += Time.deltaTime;
        }
        else
        {
            m_DownTimeCount = 0.0f;
        }

        // 按下超过一定时间
        if (m_DownTimeCount > 0.7f)
        {
            this.onBuyClicked();
            m_DownTimeCount -= 0.1f;
        }

    }


    // 重写描述面板显示
    protected override void showDescritionPanel()
    {
        base.showDescritionPanel();
        // A non-weapon item becomes null after the as-cast.
        m_DescriptionPanel.GetComponent<WeaponDescriptionPanel>().PerviewWeapon = m_CommodityItem as Weapon;
    }

    // 按钮按下
    public void OnDown()
    {
        m_IsDown = true;
    }

    // 按钮松开
    public void OnUp()
    {
        m_IsDown = false;
    }

    // 鼠标移到按钮上
    public void OnEnter()
    {
        // Pointing at the buy button closes the panel and stops the hover timer so buying does not
        // pop the description.
        hideDescriptionPanel();
        m_IsHover = false;
    }
    // 鼠标在按钮上移开
    public void OnExit()
    {
        // Leaving the buy button starts the hover timer again.
        m_IsHover = true;
    }


}
