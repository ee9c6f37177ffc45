/*
 * Fills the actor panel from the Commander and Player singletons each time the panel is enabled.
 * It shows the name, ID and drive level, and builds a one-line character description from the
 * commander's character slots. When the name field is edited, the new name is written back to the
 * commander and saved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示角色信息和性格特征
/// </summary>
public class ActorPanel : MonoBehaviour
{
    public InputField m_Name2;
    public Text m_ID;
    public Text m_DriveLevel;
    public Text m_CharacterL;

    private void OnEnable()
    {
        UpdatePanel();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    private void UpdatePanel()
    {
        m_Name2.text = Commander.Instance.m_Name;
        m_ID.text = Commander.Instance.m_ID.ToString();
        m_DriveLevel.text = Player.Instance.m_DriveLevel.ToString();
        // The description is built in three steps: a fixed opening, then one phrase per filled
        // slot, then a fixed closing word.
        m_CharacterL.text = "一个";

        // Entry i is the lead-in for character slot i, so this order must follow slot order; slot
        // 0 gets the sentence opener.
        List<string> affixes = new List<string>();
        affixes.Add("别人都觉得你是一个");
        affixes.Add("时不时");
        affixes.Add("偶尔");
        affixes.Add("有点");
        affixes.Add("时而");

        bool hasCharacter = false;
        for (int i = 0;i< Commander.Instance.m_Characters.Length;i++)
        {
            var character = Commander.Instance.m_Characters[i];
            if(character!=null)
            {
                // A comma goes between characters only.
                if(hasCharacter)
                {
                    m_CharacterL.text += ",";
                }
                m_CharacterL.text += affixes[i] + character.m_Name + "的";
                hasCharacter = true;
            }
        }

        // If every slot is null, only the filler word goes between the opening and the closing
        // word.
        if(!hasCharacter)
        {
            m_CharacterL.text += "普通的";
        }

        m_CharacterL.text += "人";
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    /// <summary>
    /// Takes the edited field text, saves the commander at once, then posts a message that quotes
    /// the new name.
    /// </summary>
    public void OnChangedName(string newName)
    {
        Commander.Instance.m_Name = newName;
        Commander.Instance.save();
        MessageShow.Instance.Messaage("你使用 \"" + newName + "\" 这个新的名字开始了新的生活!");
    }
}
