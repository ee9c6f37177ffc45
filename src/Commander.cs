/*
 * Keeps the commander's profile in one lazily made instance that is saved to and loaded from a
 * JSON file in the persistent data folder. The first access runs load, which either reads the file
 * or, when there is none, picks a new ID and writes the file at once. Traits from the filled
 * character slots are added to each ship passed to InitShip once per ship object. Stock holdings
 * are kept as counts by id and are saved and loaded with the rest of the profile.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// The commander's profile beside Player: name, ID, membership, a trait per licence grade, stocks.
/// </summary>
public class Commander
{
    public static Commander m_Instance;

    public static Commander Instance
    {
        get
        {
            // Made on first access; it loads its file, or writes a new one on the first start.
            if (m_Instance == null)
            {
                m_Instance = new Commander();
                m_Instance.load();
            }
            return m_Instance;
        }
    }

    public string m_Name = "指挥官";
    public int m_ID;
    public int m_Member = 0;
    // 每个驾照等级的性格，下标是 (int)Driver.DriveLevel，空位为 null
    public Character[] m_Characters = new Character[5];
    public string ConfigPath;

    /// <summary>
    /// An id that is not stored counts as 0, so AddStockNumber("X", 5) then AddStockNumber("X", -2)
    /// leaves 3.
    /// </summary>
    private Dictionary<string, int> m_Stocks = new Dictionary<string, int>();
    /// <summary>
    /// Holds the ships that already got their traits, so that a second InitShip call for the same
    /// ship adds nothing.
    /// </summary>
    private HashSet<Ship> m_TraitShips = new HashSet<Ship>();

    private Commander() { ConfigPath = Application.persistentDataPath + "/Commander"; }

    public void Miao()
    {
    }

    public int GetStockNumber(string id)
    {
        int number;
        return m_Stocks.TryGetValue(id, out number) ? number : 0;
    }

    public void AddStockNumber(string id, int delta)
    {
        m_Stocks[id] = GetStockNumber(id) + delta;
    }

    // Adds the traits to a ship the player flies, once for each ship object.
    public void InitShip(Ship ship)
    {
        // Destroyed ships compare equal to null here and are dropped, so the set does not keep
        // them.
        m_TraitShips.RemoveWhere(s => s == null);
        if (ship == null || !m_TraitShips.Add(ship))
        {
            return;
        }
        foreach (Character character in m_Characters)
        {
            if (character != null)
            {
                character.InitShip(ship);
            }
        }
    }

    public void save()
    {
        JsonData json = new JsonData();
        json["Name"] = m_Name;
        json["ID"] = m_ID;
        json["Member"] = m_Member;
        json["Characters"] = new JsonData();
        json["Characters"].SetJsonType(JsonType.Array);
        // Each of the five slots is written in order, and an empty one is written as a
        // placeholder, so that array positions still match DriveLevel when the file is read back.
        foreach (Character character in m_Characters)
        {
            json["Characters"].Add(character != null ? character.Save() : Character.ReturnNullJson());
        }
        json["Stocks"] = new JsonData();
        json["Stocks"].SetJsonType(JsonType.Object);
        foreach (var stock in m_Stocks)
        {
            json["Stocks"][stock.Key] = stock.Value;
        }
        File.WriteAllText(ConfigPath, json.ToJson());
    }

    public void load()
    {
        if (!File.Exists(ConfigPath))
        {
            // Random.Range with int arguments excludes the upper bound, so the new ID has six
            // digits, from 100000 to 999999.
            m_ID = Random.Range(100000, 1000000);
            save();
            return;
        }
        // Each key is optional, and a missing key keeps the field's current value.
        IDictionary<string, JsonData> json = JsonMapper.ToObject(File.ReadAllText(ConfigPath)).ValueAsObject();
        if (json.ContainsKey("Name"))
            m_Name = json["Name"].ValueAsString();
        if (json.ContainsKey("ID"))
            m_ID = json["ID"].ValueAsInt();
        if (json.ContainsKey("Member"))
            m_Member = json["Member"].ValueAsInt();
        if (json.ContainsKey("Characters"))
        {
            IList<JsonData> characters = json["Characters"].ValueAsArray();
            // Entries beyond the five slots are ignored, and an entry without a Kind key leaves
            // its slot null.
            for (int i = 0; i < characters.Count && i < m_Characters.Length; i++)
            {
                m_Characters[i] = characters[i].ContainsKey("Kind") ? Character.LoadS(characters[i]) : null;
            }
        }
        if (json.ContainsKey("Stocks"))
        {
            // Stocks read from the file overwrite counts with the same id but leave other ids
            // already in the dictionary as they are.
            foreach (var stock in json["Stocks"].ValueAsObject())
            {
                m_Stocks[stock.Key] = stock.Value.ValueAsInt();
            }
        }
    }
}
