/*
 * Shows the licence record for one drive level when Level is set. Three pass values for that level
 * are added up. At 3 or more, the commander's character for that slot is created if missing, and
 * its name is shown with a rating text. The level letter is filled in for any level. A left click
 * anywhere hides the book.
 */
using UnityEngine;
using UnityEngine.UI;
public class LicenseBook : MonoBehaviour
{
    public Text m_Pass1L;
    public Text m_Pass2L;
    public Text m_LevelL;
    public Text m_DateL;

    /// <summary>
    /// Set to true only when the pass total is exactly 6, and nothing here sets it back to false.
    /// </summary>
    bool isNiuBi;

    public Driver.DriveLevel m_Level;
    public Driver.DriveLevel Level
    {
        get { return m_Level; }
        set {
            m_Level = value;

            // Adds the three entries in this level's row of DriveLicenseState. For example, 1 + 1
            // + 1 gives 3.
            int passNumber = Player.Instance.DriveLicenseState[(int)m_Level, 0] + Player.Instance.DriveLicenseState[(int)m_Level, 1] + Player.Instance.DriveLicenseState[(int)m_Level, 2];
            if (passNumber >= 3)
            {
                // The character slot index is the drive level's enum value. The character is made
                // on first need and saved at once, so it stays the same on later views.
                if (Commander.Instance.m_Characters[(int)m_Level] == null)
                {
                    Commander.Instance.m_Characters[(int)m_Level] = CharacterFactory.Instance.RandomCreateOne();
                    Commander.Instance.save();
                }
                Character character = Commander.Instance.m_Characters[(int)m_Level];

                // A total of 3 gets the first rating, 4 or 5 the second and 6 the third. A total
                // above 6 sets no text, and a total below 3 leaves both labels unchanged.
                if(passNumber == 3)
                {
                    m_Pass1L.text = character.m_Name;
                    m_Pass2L.text = "随便";
                }

                else if (passNumber > 3 && passNumber < 6)
                {
                    m_Pass1L.text = character.m_Name;
                    m_Pass2L.text = "还行";
                }
                else if (passNumber == 6)
                {
                    m_Pass1L.text = character.m_Name;
                    m_Pass2L.text = "牛逼";
                    isNiuBi = true;
                }
            }

            switch (m_Level)
            {
                case Driver.DriveLevel.LEVEL_D: m_LevelL.text = "D";break;
                case Driver.DriveLevel.LEVEL_C: m_LevelL.text = "C"; break;
                case Driver.DriveLevel.LEVEL_B: m_LevelL.text = "B"; break;
                case Driver.DriveLevel.LEVEL_A: m_LevelL.text = "A"; break;
                case Driver.DriveLevel.LEVEL_AP: m_LevelL.text = "AP"; break;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Any left mouse press hides the book, including one on the book itself.
        if (Input.GetMouseButtonDown(0))
            gameObject.SetActive(false);
    }
}
