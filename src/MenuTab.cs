/*
 * Tab bar for the shop: clicking a tab hides all four shop panels, shows the one passed in and
 * plays a click sound. On start the water box tab is hidden unless the commander's member value is
 * at least 1.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Scripting;

public class MenuTab : MonoBehaviour
{
    public Button m_WeaponB = null;
    public Button m_ShipsB = null;
    public Button m_MaterialsB = null;
    public Button m_WaterBoxB = null;

    public GameObject m_WeaponShopPanel = null;
    public GameObject m_MaterialShopPanel = null;
    public GameObject m_ShipShopPanel = null;
    public GameObject m_WaterBoxShopPanel = null;


    public AudioSource KaSound = null;

    public Shop m_Shop = null;

    // Start is called before the first frame update
    void Start()
    {
        // Below 1 the water box tab is hidden.
        if(Commander.Instance.m_Member < 1)
        {
            m_WaterBoxB.gameObject.SetActive(false);
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    // 设置所有商店展示物；是 / 否
    public void SetShopsEnabled(bool enabled)
    {
        m_WeaponShopPanel.SetActive(enabled);
        m_ShipShopPanel.SetActive(enabled);
        m_MaterialShopPanel.SetActive(enabled);
        m_WaterBoxShopPanel.SetActive(enabled);
    }

    /// <summary>
    /// Hiding all first leaves exactly one panel visible; a null panel leaves all hidden.
    /// </summary>
    public void OnShopTabClicked( GameObject shopPanel)
    {
        this.SetShopsEnabled(false);

        if (shopPanel)
        {
            shopPanel.SetActive(true);
        }

        // Sound is optional; nothing plays when it is unassigned.
        if(KaSound)
        {
            KaSound.Play();
        }
    }
}
