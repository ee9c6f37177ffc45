/*
 * Shared flow for a playable level. Start places or adopts the controlled ship, subscribes to its
 * destruction and to later ship changes, collects enemy ships under TargetObj, and gives stones
 * the mine field. Each Update runs the overridable CheckComplete and then drives the low-health
 * warning. OnShipDestroy gathers loot and money from hostile wrecks; OnSucceed and OnLose show the
 * result panel, disable this component so Update stops, and save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Mirror;

public class Level : MonoBehaviour
{
    public Image WarningTex;
    public AudioSource WarningSound;
    public Control m_Control;
    public GameObject BornPoint;
    public GameObject TargetObj;
    public LevelShutPanel ShutPanel;
    public Button SucceedB;
    public Button LoseB;
    public Text MoneyL;
    public FightPanel FightPanel;

    /// <summary>
    /// 任务开始   警告 音乐播放
    /// </summary>
    public AudioSource m_StartSound;
    public AudioSource m_WarningSound;

    public AudioListener BackupListener;
    Ship m_ProtectedTarget;
    protected MineFiled m_MineFiled;

    /// <summary>
    /// Built up by hostile ship destruction and added to the player's money only on success.
    /// </summary>
    int m_SpoilsOfWarMoney = 0;

    /// <summary>
    /// 是否在关卡里
    /// </summary>
    public bool m_IsInLevel = true;

    List<Ship> m_EnemyShips = new List<Ship>();

    protected List<Item> m_GetItems = new List<Item>();

    /// <summary>
    /// Items shown on the loss panel, such as weapons stripped from the player's destroyed ship.
    /// </summary>
    protected List<Item> m_LoseItems = new List<Item>();

    public Level()
    {

        // Default mine field for stones; subclasses may replace it in their own constructors.
        m_MineFiled = new MineFiled_23();
    }

    protected virtual void  Start()
    {

        if (!m_IsInLevel)
        {
            return;
        }

        if (m_WarningSound)
        {
            m_WarningSound.Play();
        }

        if (m_StartSound)
        {
            m_StartSound.Play();
        }
        Ship protectedShip = null;
        // Offline, a ship for the player's selection is placed at BornPoint unless one is already
        // assigned. Online, nothing is placed here and m_ProtectedTarget stays null.
        if (!UtilsGame.IsOnline())
        {
            if (null == m_Control.ControlShp)
            {
                protectedShip = Player.Instance.placeSelectShip(BornPoint.transform.position, BornPoint.transform.rotation);

                m_Control.ControlShp = protectedShip;
            }
            else
            {
                protectedShip = m_Control.ControlShp;
                m_Control.ControlShp = protectedShip;
            }
        }

        m_ProtectedTarget = protectedShip;
        if (m_Control.ControlShp)
        {
            m_Control.ControlShp.OnShipDestory.AddListener(OnShipDestroy);
        }

        //添加监听 如果船改变的话
        m_Control.OnControleShipChanged.AddListener(OnControleShipChanged);

        m_EnemyShips.Clear();
        // Walks the whole TargetObj hierarchy, so enemies nested at any depth get destroy
        // listeners.
        checkEnemyShips(TargetObj);

        // Stones found in ShipManager.Instance.m_NoShps are set up with this level's mine field.
        foreach (Ship s in ShipManager.Instance.m_NoShps)
        {
            Stone stone = s as Stone;
            if (stone)
            {
                stone.InitContent(m_MineFiled);
            }
        }
    }

    private void OnControleShipChanged(Ship ship)
    {
        if (ship)
        {
            ship.OnShipDestory.AddListener(OnShipDestroy);
        }
    }

    protected virtual void Update()
    {

        if (!m_IsInLevel)
        {
            return;
        }
        // Runs before the warning. A completion disables the component, but the rest of this frame
        // still executes.
        CheckComplete();

        if (!m_Control.ControlShp)
        {
            return;
        }

        // The warning starts below StructurePointMax / 2.2 and grows linearly. With a maximum of
        // 220 the threshold is 100; at 40 points, alpha is 1 - 40/100 = 0.6 and volume is 0.12.
        if (m_Control.ControlShp.m_ShipStruct.StructurePoint < m_Control.ControlShp.m_ShipStruct.StructurePointMax / 2.2)
        {
            float length = 1 - m_Control.ControlShp.m_ShipStruct.StructurePoint / (m_Control.ControlShp.m_ShipStruct.StructurePointMax / 2.2f);

            Color color = WarningTex.color;
            color.a = length;
            if (!WarningSound.isPlaying)
            {
                WarningSound.Play();
            }

            WarningTex.color = color;

            WarningSound.volume = length * 0.2f;
        }
        else
        {
            if (WarningSound.isPlaying)
            {
                WarningSound.Stop();
            }
        }

    }

    /// <summary>
    /// Default rule: win when TargetObj is destroyed and lose when the controlled ship is gone;
    /// both checks run in the same frame.
    /// </summary>
    protected virtual void  CheckComplete()
    {

        if (TargetObj == null)
        {
            OnSucceed();
        }

        if (m_Control.ControlShp == null)
        {
            OnLose();
        }
    }

    public virtual void OnSucceed()
    {
        ShutPanel.Succeed(m_GetItems);

        // Disabling stops Update, so CheckComplete is not called again.
        enabled = false;

        if (SucceedB)
        {
            SucceedB.gameObject.SetActive(true);
        }

        if (FightPanel)
        {
            FightPanel.gameObject.SetActive(false);
        }

        MoneyL.text = m_SpoilsOfWarMoney.ToString();

        Player.Instance.Money += m_SpoilsOfWarMoney;

        // Each collected item adds one of its type, so repeated entries add several.
        for (int i = 0; i < m_GetItems.Count; i++)
        {
            Player.Instance.addItem(m_GetItems[i].m_Type, 1);
        }

        Player.Instance.save();
    }

    protected virtual void  OnLose()
    {
        ShutPanel.Lose(m_LoseItems);

        enabled = false;

        if (LoseB)
        {
            LoseB.gameObject.SetActive(true);
        }

        if (FightPanel)
        {
            FightPanel.gameObject.SetActive(false);
        }
        Player.Instance.save();

    }

    /// <summary>
    /// Depth-first: registers obj itself if it has a Ship and then recurses into each child. A null
    /// obj is ignored.
    /// </summary>
    void checkEnemyShips(GameObject obj)
    {
        if (null == obj)
            return;
        Ship ship = obj.GetComponent<Ship>();
        if (ship != null)
        {

            m_EnemyShips.Add(ship);
            ship.OnShipDestory.AddListener(OnShipDestroy);
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            checkEnemyShips((obj.transform.GetChild(i).gameObject));
        }
    }

    protected virtual void OnShipDestroy(Ship ship)
    {

        // Hostile wreck: each weapon drops by its own m_DropRate, a 1% roll adds an engine
        // material matching the ship's licence level, and money is drawn from 1% to 10% of its
        // price.
        if (InfluenceMG.get().isHostile(InfluenceMG.INFLUENCE_PLAYER, ship.m_ShipStruct.m_Influence))
        {
            float r = Random.Range(0, 1f);

            for (int i = 0; i < ship.m_WeaponSlots.Count; i++)
            {
                Weapon weapon = ship.m_WeaponSlots[i].m_Weapon;
                if (weapon != null && Random.Range(0, 1f) < weapon.m_DropRate)
                {
                    m_GetItems.Add(weapon);
                }

            }

            if (r < 0.01f)
            {

                switch (ship.m_ShipStruct.m_LicenseLevel)
                {

                    case Driver.DriveLevel.LEVEL_A:
                        m_GetItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_ENGINEA.ToString()));
                        break;
                    case Driver.DriveLevel.LEVEL_B:
                        m_GetItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_ENGINEB.ToString()));
                        break;
                    case Driver.DriveLevel.LEVEL_C:
                        m_GetItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_ENGINEC.ToString()));
                        break;
                    case Driver.DriveLevel.LEVEL_D:
                        m_GetItems.Add(ItemFactory.Instance.createItem(Item.ItemsType.MATERIAL_PROP_ENGINED.ToString()));
                        break;
                }
            }

            // Integer Random.Range excludes the upper bound, so a price of 1000 gives 10 to 99.
            m_SpoilsOfWarMoney += Random.Range((int)(ship.m_ShipStruct.m_Price * 0.01f), (int)(ship.m_ShipStruct.m_Price * 0.1f));

        }
        else if (ship.m_ShipStruct.StructurePoint <= 0 && ship.m_ShipStruct.m_Influence == InfluenceMG.INFLUENCE_PLAYER)
        {
            // Destroyed player ship: each weapon is lost with 30% of its drop rate, removed from
            // its slot and listed for the loss panel; the backup listener is then enabled.
            for (int i = 0; i < ship.m_WeaponSlots.Count; i++)
            {

                if (ship.m_WeaponSlots[i].m_Weapon != null)
                {
                    if (Random.Range(0, 1f) < ship.m_WeaponSlots[i].m_Weapon.m_DropRate * 0.3f)
                    {
                        m_LoseItems.Add(ship.m_WeaponSlots[i].m_Weapon);
                        ship.m_WeaponSlots[i].switchWeapon(null, true);
                    }

                }
            }
            Player.Instance.save();
            BackupListener.enabled = true;
        }
    }

}
