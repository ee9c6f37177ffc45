/*
 * Shows a ship's stats in a detail panel, all from the Ship setter. That setter writes each label
 * from the ship's m_ShipStruct and components, or writes "none" to every label when there is no
 * ship. The purity row is visible only for Stone ships, and weapon slots are summed up as one
 * count per size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipDescriptionPanel : MonoBehaviour {

    public Text m_Name2;
    public Text m_StructL;
    public Text m_ElectircL;
    public Text m_ElectircIncrementL;
    public Text m_MassL;
    public Text m_PurityL;
    public Text m_DetectRangeL;
    //Propelling plant
    public Text m_ImpetusL;
    public Text m_AngleImpetusL;
    public Text m_WeaponSlotsL;
    public Text m_DescriptionL;

    public GameObject m_NameO;
    public GameObject m_StructO;
    public GameObject m_ElectircO;
    public GameObject m_ElectircIncrementO;
    public GameObject m_MassO;
    public GameObject m_PurityO;
    public GameObject m_DetectRangeO;
    //Propelling plant
    public GameObject m_ImpetusO;
    public GameObject m_AngleImpetusO;
    public GameObject m_WeaponSlotsO;
    public GameObject m_DescriptionO;

    private Ship m_Ship;
    public Ship Ship
    {
        get { return m_Ship; }
        set { 
			m_Ship = value;
            // This is Unity's object test, so a destroyed ship also counts as missing and takes
            // the "none" branch.
            if (m_Ship)
            {
                // The row is hidden first so that a purity row left over from an earlier Stone
                // does not stay visible for a ship that is not a Stone.
                m_PurityO.SetActive(false);
				Stone stone = m_Ship as Stone;
				if (stone)
				{
                    m_PurityO.SetActive(true);
					m_PurityL.text = stone.m_Purity.ToString("F2");
				}
                m_Name2.text = m_Ship.m_ShipStruct.m_Name;
                m_StructL.text = m_Ship.m_ShipStruct.m_StructurePointMax.ToString();
                m_ElectircL.text = m_Ship.m_ShipStruct.m_ElectricMax.ToString();
                m_ElectircIncrementL.text = m_Ship.m_ShipStruct.m_ElectricIncrement.ToString()+"/s";
                // The value is displayed as DetectRange times 100, so 2.5 shows as 250.
                m_DetectRangeL.text = (m_Ship.m_ShipStruct.DetectRange * 100).ToString();
                // Mass is read from the ship's Rigidbody2D rather than the struct, so the ship
                // must have one.
                m_MassL.text = m_Ship.GetComponent<Rigidbody2D>().mass.ToString("F2");
                m_ImpetusL.text = m_Ship.m_ShipStruct.VelocityMax.ToString();
                m_AngleImpetusL.text = m_Ship.m_ShipStruct.RotateSpeedMax.ToString();
                int bigNumber = 0, middleNumber = 0, smallNumber = 0;
                // Slots are counted by size, and a slot with any other level is left out of all
                // three counts; two big slots and one small slot give x2, x0, x1.
                for (int i = 0; i< m_Ship.m_WeaponSlots.Count;i++)
                {
                    switch (m_Ship.m_WeaponSlots[i].m_Level)
                    {
                        case Weapon.Level.LEVEL_BIG:
                            bigNumber++;
                            break;
                        case Weapon.Level.LEVEL_MIDDLE:
                            middleNumber++;
                            break;
                        case Weapon.Level.LEVEL_SMALL:
                            smallNumber++;
                            break;
                        default:
                            break;
                    }
                }
                m_WeaponSlotsL.text = "大型武器槽x"+bigNumber + ", 中型武器槽x" + middleNumber + ", 小型武器槽x" + smallNumber;
                m_DescriptionL.text = m_Ship.m_ShipStruct.Description;
            }
            else
            {
                // Every label is set to "none", but the purity row is only hidden and its text is
                // left as it was.
                m_PurityO.SetActive(false);
                m_Name2.text = "none";
                m_StructL.text = "none";
                m_ElectircL.text = "none";
                m_ElectircIncrementL.text = "none";
                m_DetectRangeL.text = "none";
                m_AngleImpetusL.text = "none";
                m_MassL.text = "none";
                m_ImpetusL.text = "none";
                m_WeaponSlotsL.text = "none";
                m_DescriptionL.text = "none";
            }
        }
    }

    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
	}
}
