/*
 * Base personality type: subclasses set kind, display name and description in their constructors
 * and override InitShip to adjust a Ship's multipliers. Save writes only the kind name. LoadS
 * reads that name back and asks CharacterFactory for a fresh instance of the matching class.
 */
using LitJson;
using System;
using UnityEngine;

public class Character
{
    public enum CharacterKind
    {
        CHARACTER_NONE,
        CHARACTER_BOLD,
        CHARACTER_TIMID,
        CHARACTER_BRAVE,
        CHARACTER_SD,
        CHARACTER_NIUBI,
        CHARACTER_OBSCENE,
        CHARACTER_CRAZY,
        CHARACTER_CALM,
        CHARACTER_CHANGED,
        CHARACTER_IRONMAN
    }

    public CharacterKind m_Kind = CharacterKind.CHARACTER_NONE;
    public string m_Name = "性格";
    public string m_Describe = "你的性格";

    /// <summary>
    /// The base version changes nothing on the ship and only reports the kind.
    /// </summary>
    public virtual CharacterKind InitShip(Ship ship) { return m_Kind; }

    public LitJson.JsonData Save()
    {
        LitJson.JsonData json = new LitJson.JsonData();
        json.SetJsonType(JsonType.Object);

        // The enum name string is the same key CharacterFactory matches against in
        // CreateCharacter.
        json["Kind"] = m_Kind.ToString();

        return json;
    }

    public void Load(LitJson.JsonData json)
    {
      
    }

    public static Character LoadS(LitJson.JsonData json)
    {
        string kind = json["Kind"].ValueAsString();
        Character c = CharacterFactory.Instance.CreateCharacter(kind);
        // A name that no registered class matches gives null, and LoadS returns that null
        // unchanged.
        if (c != null)
        {
            c.Load(json);
        }

        return c;

    }

    public static LitJson.JsonData ReturnNullJson()
    {
        LitJson.JsonData json = new LitJson.JsonData();
        json.SetJsonType(JsonType.Object);
        return json;
    }
}
