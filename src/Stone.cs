/*
 * Minable stone built on Ship: on creation it rolls purity and mass, then sizes itself and its
 * structure from where the mass falls in its level's range, and it holds an amount for each ore it
 * contains. save and load keep mass, purity and contents in JSON, and load reapplies mass, size
 * and price. InitContent fills the contents from a MineFiled; StoneCutting turns them into items
 * for the player, while StoneExplosion spawns ore pieces when a level-2 stone is destroyed with no
 * structure left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class Stone : Ship
{
    public Stone.StoneLevel m_StoneLevel = Stone.StoneLevel.LEVLE_1;
    [SerializeField]
    public string m_Kind = "NONE";
    public float m_Purity = 1f;
    private float m_MinMass = 1f;
    private float m_MaxMass = 2f;
    private float m_Mass = 1f;
    private bool IsLoaded;
    public Dictionary<Item.ItemsType, float> OreContentList = new Dictionary<Item.ItemsType, float>();
    protected override void Awake()
    {
        base.Awake();
        if (!IsLoaded)
        {
            // Purity lies between 1 and 100 and later scales drop counts and price.
            m_Purity = RandomFromDistribution.RandomRangeSlope(1f, 100f, 10f, RandomFromDistribution.Direction_e.Left);
            // Must come before the mass roll, since the roll and InitScale both read m_MinMass and
            // m_MaxMass.
            InitMassRange();
            m_Mass = RandomFromDistribution.RandomRangeNormalDistribution(m_MinMass, m_MaxMass, RandomFromDistribution.ConfidenceLevel_e._999);
            if (GetComponent<Rigidbody2D>())
            {
                GetComponent<Rigidbody2D>().mass = m_Mass;
            }
            InitScale();//必须在之前
        }
        // The integer Range excludes 360, so the stone gets a whole-degree angle from 0 to 359
        // about z.
        transform.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), new Vector3(0f, 0f, 1f));
    }
    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    private void MirrorProcessed()
    {
    }

    public override LitJson.JsonData save()
    {
        LitJson.JsonData rootJson = base.save();
        rootJson["Mass"] = m_Mass;
        rootJson["Purity"] = m_Purity;
        LitJson.JsonData contentJson = new LitJson.JsonData();
        // Setting the type explicitly lets an empty content list save as an object.
        contentJson.SetJsonType(LitJson.JsonType.Object);
        rootJson["ContentScale"] = contentJson;
        foreach (KeyValuePair<Item.ItemsType, float> item in OreContentList)
        {
            // Keyed by enum name so load can map each entry back through ItemFactory.
            contentJson[item.Key.ToString()] = item.Value;
        }
        return rootJson;
    }
    public override bool load(LitJson.JsonData rootJson)
    {
        // Nothing is read if the Ship data fails; every Stone key below is optional.
        if (!base.load(rootJson))
        {
            return false;
        }
        IDictionary<string, LitJson.JsonData> itemObj = rootJson.ValueAsObject();
        if (itemObj.ContainsKey("Mass"))
        {
            m_Mass = (float)itemObj["Mass"].ValueAsDouble();
        }
        if (itemObj.ContainsKey("Purity"))
        {
            m_Purity = (float)itemObj["Purity"].ValueAsDouble();
        }
        if (itemObj.ContainsKey("ContentScale"))
        {
            foreach (KeyValuePair<string, LitJson.JsonData> item in itemObj["ContentScale"].ValueAsObject())
            {
                // GetItemType throws on an unregistered name, and Add throws on a key already
                // present, so the contents must be empty before loading.
                OreContentList.Add(ItemFactory.Instance.GetItemType(item.Key), (float)item.Value.ValueAsDouble());
            }
        }

        if (GetComponent<Rigidbody2D>())
        {
            GetComponent<Rigidbody2D>().mass = m_Mass;
        }
        InitMassRange();
        InitScale();
        // Price is purity times mass, truncated: purity 20 and mass 1.5 give 30.
        m_ShipStruct.m_Price = (int)(m_Purity * m_Mass);
        // If Awake runs after this, it skips its random rolls.
        IsLoaded = true;
        return true;
    }

    public void InitContent(MineFiled filed)
    {
        // A null field or existing contents, such as loaded ones, leave the list untouched.
        if (filed == null || OreContentList.Count != 0)
        {
            return;
        }
        foreach (KeyValuePair<Item.ItemsType, float> item in filed.ProductionList)
        {
            if (!OreContentList.ContainsKey(item.Key))
            {
                // Each ore amount is drawn between 0 and the field's value for that ore.
                OreContentList.Add(item.Key, RandomFromDistribution.RandomRangeNormalDistribution(0, item.Value, RandomFromDistribution.ConfidenceLevel_e._999));
            }
        }
    }

    public void StoneCutting()
    {
        Player.Instance.RemoveShip(this);

        float totalContent = 0;
        foreach (KeyValuePair<Item.ItemsType, float> item in OreContentList)
        {
            totalContent += item.Value;
        }
        foreach (KeyValuePair<Item.ItemsType, float> item in OreContentList)
        {
            // Each ore's share of the total is turned into a count by CalcNumber; counts below 1
            // give nothing.
            int dropNumber = CalcNumber(item.Value / totalContent);
            if (dropNumber >= 1)
            {
                Player.Instance.addItem(item.Key, dropNumber);
                Item addItem = ItemFactory.Instance.createItem(item.Key.ToString());
                MessageShow.Instance.Messaage(string.Concat("切出\"", addItem.Name, "x", dropNumber, "\""), new Vector4(1f, 1f, 1f, 1f), true);
            }
        }
        // This triggers OnDestroy, but StoneExplosion returns early while structure remains, so
        // cutting a level-2 stone with structure left spawns no pieces.
        Destroy(gameObject);
    }
    int CalcNumber(float scale)
    {
        // Count is share × mass × 0.7 × purity × 0.05, truncated: share 0.5, mass 30 and purity 40
        // give 15 × 0.7 × 2 = 21.
        return (int)(scale * m_Mass * 0.7 * (m_Purity * 0.05f));
    }
    public void StoneExplosion()
    {
        if (gameObject == null || this == null) { return; }
        // Continues only once structure is at or below zero.
        if (m_ShipStruct.StructurePoint > 0)
        {
            return;
        }
        float totalContent = 0;
        foreach (KeyValuePair<Item.ItemsType, float> item in OreContentList)
        {
            totalContent += item.Value;
        }
        List<Item> dropItems = new List<Item>();
        foreach (KeyValuePair<Item.ItemsType, float> item in OreContentList)
        {
            // An explosion yields half the cutting count by integer division, so 21 becomes 10.
            int dropNumber = CalcNumber(item.Value / totalContent) / 2;
            if (dropNumber >= 1)
            {
                Item addItem = ItemFactory.Instance.createItem(item.Key.ToString());
                addItem.m_Number = dropNumber;
                GameObject prefab = Resources.Load<GameObject>(addItem.PerfabPath);
                // When no prefab loads from PerfabPath, nothing is spawned for that ore.
                if (prefab != null)
                {
                    for (int i = 0; i < dropNumber; ++i)
                    {
                        GameObject piece = Object.Instantiate(prefab);
                        if (piece.GetComponent<Stone>())
                        {
                            // X and y are non-negative, so the normalized offset puts each piece
                            // one unit away in the upper-right quadrant, and a zero roll leaves it
                            // at the centre; pieces without a Stone component keep the prefab's
                            // position.
                            Vector3 diff = new Vector3(UnityEngine.Random.Range(0.0f, 1f), UnityEngine.Random.Range(0.0f, 1f), 0.0f);
                            diff = diff.normalized;
                            piece.transform.position = transform.position + diff;
                        }
                    }
                }
            }
        }
    }
    void InitScale()
    {
        // Maps mass linearly onto 0.5 to 2: a level-2 mass of 30 gives (30-15)/30×1.5+0.5 = 1.25.
        float scale = (m_Mass - m_MinMass) / (m_MaxMass - m_MinMass) * 1.5f + 0.5f;
        // A mass outside the level's range, such as a loaded value, leaves scale and structure
        // unchanged.
        if (scale < 0.5f || scale > 2)
            return;
        // Scales the maximum from the stone's current size, so a load after Awake's roll replaces
        // that roll instead of compounding it.
        m_ShipStruct.StructurePointMax *= scale / transform.localScale.x;
        transform.localScale = new Vector3(scale, scale, 1);
        // Structure restarts at the new full amount.
        m_ShipStruct.StructurePoint = m_ShipStruct.StructurePointMax;
    }
    void InitMassRange()
    {
        // LEVLE_1 keeps the field defaults of 1 to 2.
        switch (m_StoneLevel)
        {
            case StoneLevel.LEVLE_2:
                m_MinMass = 15;
                m_MaxMass = 45;
                break;
            case StoneLevel.LEVLE_3:
                m_MinMass = 55;
                m_MaxMass = 140;
                break;
            case StoneLevel.LEVLE_4:
                m_MinMass = 200;
                m_MaxMass = 600;
                break;
            case StoneLevel.LEVLE_1:
            default:
                break;
        }
    }

    protected override void OnDestroy()
    {
        // Only level-2 stones break into pieces when destroyed.
        if (m_StoneLevel == StoneLevel.LEVLE_2)
        {
            StoneExplosion();
        }
        base.OnDestroy();
    }
    public enum StoneLevel
    {
        LEVLE_1,
        LEVLE_2,
        LEVLE_3,
        LEVLE_4
    }
}
