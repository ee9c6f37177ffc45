/*
 * Holds the local player's saved state as a static singleton and reads and writes it as a JSON
 * file under Unity's persistent data path. The state covers ships, item counts, money, settings,
 * license exam results, lottery terms and shop purchases. load() builds the state from the file,
 * or from a starter ship and weapons when the file is missing or empty. save() writes everything
 * back, but only once a load has finished, as tracked by m_Loaded. Ship selection goes through the
 * SelectShip setter, which range-checks the index and raises onSwitchCurrentShip. OnSceneLoaded
 * and OnUnSceneLoaded tie reloading and clearing to scene events.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class Player
{
    /// <summary>
    /// The constructor is private, so this static field is the only instance created here.
    /// </summary>
    public static Player Instance = new Player();

    public Dictionary<Item.ItemsType, Item> Items
    {
        get { return m_Items; }
        set { m_Items = value; }
    }

    public int m_LotteryLastTermNumber;
    public List<int> m_LotteryLastTerm = new List<int>();
    public int m_LotteryCurTermNumber;
    public List<int> m_LotteryCurTerm = new List<int>();

    public List<Ship> m_Ships = new List<Ship>();
    public bool m_DevelopmentMode = false;
    public const int   EXAMINATION_NUMBER = 3;
    public Driver.DriveLevel m_DriveLevel = Driver.DriveLevel.LEVEL_NULL;
    // 每个等级考核需要通过的题
    public int[,] DriveLicenseState = new int[5,EXAMINATION_NUMBER];

    public int m_BattleLevel = 1;
    public bool m_EasyOperation = false;
    public float m_UIScale = -1.0f;
    public int m_ShopUpdateDate = -1;
    public PlayerNetwork m_PlayerNetwork;

    // 音乐
    private bool m_OpenAudio = true;
    public bool OpenAudio
    {
        get { return m_OpenAudio; }
        set 
        { 
            m_OpenAudio = value;
            // Pausing AudioListener mutes all audio globally, so this switch acts game-wide.
            AudioListener.pause = !m_OpenAudio; 
        }
    }

    public List<int> m_WeaponShopBuyIndices = new List<int>();
    public List<int> m_ShipShopBuyIndices = new List<int>();

    private int m_Money = 300;

    private int m_SelectShip = -1;
    public int SelectShip
    {
        get { return m_SelectShip; }
        set 
        {
            // Out-of-range values, including any value while the list is empty, reset the
            // selection to -1 without raising the event. Only a valid index fires
            // onSwitchCurrentShip. With 3 ships, 2 selects the third ship, while 3 or -5 gives -1.
            if(m_Ships.Count <= value || value < 0)
            {
                m_SelectShip = -1;
            }
            else
            {
                m_SelectShip = value;
                onSwitchCurrentShip.Invoke(m_Ships[m_SelectShip]);
            }
        }
    }
    public string ConfigPath = "./Player";

	private Dictionary<Item.ItemsType, Item> m_Items = new Dictionary<Item.ItemsType, Item>();
    public CurrentShipSwitched onSwitchCurrentShip = new CurrentShipSwitched();
	public int Money
    {
        get { return m_Money; }
        set { m_Money = value; }
    }
    public bool m_Loaded = false;
    /// <summary>
    /// Replaces the relative path from the field initializer, so saves go to
    /// Application.persistentDataPath/Player.
    /// </summary>
    private Player() { ConfigPath = Application.persistentDataPath + "/Player"; }

    public Ship GetCurrentShip() 
    {
        // Unlike GetShip, an invalid selection returns null instead of throwing.
        if (m_SelectShip < 0 || m_SelectShip >= m_Ships.Count) 
            return null;
        else
            return m_Ships[m_SelectShip]; 
    }

    public Ship placeSelectShip(Vector3 position, Quaternion rotation)
    {
        if (m_Ships.Count <= 0)
        {
            return null;
        }

        // Every owned ship is hidden first, so only the chosen one ends up active at the given
        // pose.
        for(int i = 0; i < m_Ships.Count; ++i)
        {
            m_Ships[i].gameObject.SetActive(false);
        }

        Ship targetShip = null;
        if(m_Ships.Count > SelectShip && SelectShip >= 0)
        {
            targetShip = m_Ships[SelectShip];

        }
        else if(m_Ships.Count > 0)
        {
            m_SelectShip = 0;
            targetShip = m_Ships[0];
        }
        else
        {
            return null;
        }
        targetShip.gameObject.SetActive(true);
        targetShip.gameObject.transform.position = position;
        targetShip.gameObject.transform.rotation = rotation;
        Commander.Instance.InitShip(targetShip);
        return targetShip;
    }


    public void addItem(Item.ItemsType type, int number = 1)
    {
        // An existing entry just gains count. A new type is created through ItemFactory from its
        // enum string, and if the factory returns null nothing is stored.
        if (m_Items.ContainsKey(type))
        {
            m_Items[type].m_Number += number;
        }
        else
        {
            Item item = ItemFactory.Instance.createItem(Item.getItemEnumString(type));
            if (item != null)
            {
                item.m_Number = number;
                m_Items.Add(type, item);
            }
        }
    }

    public void addShip(Ship ship)
    {
        m_Ships.Add(ship);
    }

    public void RemoveShip(Ship ship)
    {
        Ship cur = null;
        if (m_SelectShip >= 0)
        {
            // The selected ship is captured before removal because the indices after the removed
            // ship shift down by one. Example: with ships A, B, C and C selected at 2, removing A
            // leaves B, C, and the loop reselects C at 1, which raises onSwitchCurrentShip.
            cur = m_Ships[m_SelectShip];
        }
        m_Ships.Remove(ship);

        // Selling or cutting the selected ship itself leaves none selected.
        if (cur && cur != ship)
        {
            for(int i = 0; i < m_Ships.Count; ++i)
            {
                if (m_Ships[i] == cur) {
                    SelectShip = i;
                }
            }
        }
        else
        {
            SelectShip = -1;
        }
    }

    public int GetNumShips()
    {
        return m_Ships.Count;
    }

    public Ship GetShip(int i)
    {
        // Throws ArgumentOutOfRangeException for an index outside 0 to GetNumShips() - 1.
        return m_Ships[i];
    }


    public void removeItem(Item.ItemsType type, int number = 1)
    {
        if (m_Items.ContainsKey(type))
        {
            // Removing as many as held, or more, drops the entry instead of leaving zero or a
            // negative count. With 3 held, removing 5 makes the type disappear.
            if (m_Items[type].m_Number <= number)
            {
                m_Items.Remove(type);
            }
            else
            {
                m_Items[type].m_Number -= number;
            }
        }
    }

    public void ShopBuyItem(int communityID)
    {
        for(int i = 0; i < m_WeaponShopBuyIndices.Count; ++i)
        {
            // Entries are matched on the ID modulo 1000. Example: with 5 stored, buying 2005
            // overwrites that entry with 2005. Buying 3005 afterwards finds no entry equal to 5,
            // so it is appended.
            if(m_WeaponShopBuyIndices[i] == communityID % 1000)
            {
                m_WeaponShopBuyIndices[i] = communityID;
                return;
            }
        }
        m_WeaponShopBuyIndices.Add(communityID);
    }

    // 存档
    public void save()
    {
        // FileMode.Create below truncates the file, so refusing to write before a load has
        // finished keeps the previous save from being replaced. A red on-screen message reports
        // the refusal.
        if(!m_Loaded)
        {
            MessageShow.Instance.Messaage("保存失败，程序异常！", new Vector4(1.0f, 0.0f, 0.0f, 1.0f), false);
            return;
        }
        JsonData json = new JsonData();
        // Key spellings here, including DelvelopmentMode, must match the keys load(JsonData) looks
        // up, or the value is skipped when reading.
        json["DelvelopmentMode"] = m_DevelopmentMode;
        json["DriveLevel"] = (int)m_DriveLevel;
        json["BattleLevel"] = m_BattleLevel;
        json["EasyOperation"] = m_EasyOperation;
        json["UIScale"] = m_UIScale;
        json["OpenAudio"] = OpenAudio;
        //驾照考核
        json["DriveLicenseState"] = new JsonData();
        json["DriveLicenseState"].SetJsonType(JsonType.Object);
        // Stored as an object with keys DriveLevel0 to DriveLevel4, each holding that row's
        // results as an array.
        for (int i = 0; i < DriveLicenseState.GetLength(0); i++)
        {
            JsonData arr = new JsonData();
            arr.SetJsonType(JsonType.Array);
            for (int k = 0; k < DriveLicenseState.GetLength(1); k++)
            {
                arr.Add(DriveLicenseState[i, k]);
            }
            json["DriveLicenseState"]["DriveLevel" + i] = arr;
        }
        // 彩票
        json["Lottery"] = new JsonData();
        json["Lottery"].SetJsonType(JsonType.Object);
        json["Lottery"]["LastTermNumber"] = m_LotteryLastTermNumber;
        json["Lottery"]["LastTerm"] = new JsonData();
        json["Lottery"]["LastTerm"].SetJsonType(JsonType.Array);
        for(int i = 0; i < m_LotteryLastTerm.Count; ++i)
        {
            json["Lottery"]["LastTerm"].Add(m_LotteryLastTerm[i]);
        }
        json["Lottery"]["CurTermNumber"] = m_LotteryCurTermNumber;
        json["Lottery"]["CurTerm"] = new JsonData();
        json["Lottery"]["CurTerm"].SetJsonType(JsonType.Array);
        for (int i = 0; i < m_LotteryCurTerm.Count; ++i)
        {
            json["Lottery"]["CurTerm"].Add(m_LotteryCurTerm[i]);
        }
        // 飞船
        json["SelectShip"] = SelectShip;
        json["Money"] = m_Money;
        json["Ships"] = new JsonData();
        json["Ships"].SetJsonType(JsonType.Array);
        // 存储每个飞船
        for (int i = 0; i < m_Ships.Count; ++i) {
            JsonData jd = m_Ships[i].save();
            json["Ships"].Add(jd);
        }
        // 存储所有道具
        json["Items"] = new JsonData();
        json["Items"].SetJsonType(JsonType.Object);
        // Items are keyed by their enum name and store only the count. Load recreates each item
        // through ItemFactory from that name.
        foreach (var item in m_Items) {
            string name = Item.getItemEnumString(item.Key);
            json["Items"][name] = item.Value.m_Number;
        }

        // 商店
        json["Shop"] = new JsonData();
        json["Shop"].SetJsonType(JsonType.Object);
        json["Shop"]["UpdateDate"] = m_ShopUpdateDate;
        // 武器商店
        json["Shop"]["Weapon"] = new JsonData();
        json["Shop"]["Weapon"].SetJsonType(JsonType.Array);
        for (int i = 0; i < m_WeaponShopBuyIndices.Count; ++i)
        {
            json["Shop"]["Weapon"].Add(m_WeaponShopBuyIndices[i]);
        }

        // 飞船商店
        json["Shop"]["Ship"] = new JsonData();
        json["Shop"]["Ship"].SetJsonType(JsonType.Array);
        for (int i = 0; i < m_ShipShopBuyIndices.Count; ++i)
        {
            json["Shop"]["Ship"].Add(m_ShipShopBuyIndices[i]);
        }
        string content = json.ToJson();

        using (FileStream fs = new FileStream(ConfigPath, FileMode.Create, FileAccess.Write)) {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(content);
            fs.Write(buffer, 0, buffer.Length);
            fs.Close();
        }
    }

    public void load()
    {
        string content = "";

        // A save cut off to nothing starts over like a first start.
        if (!File.Exists(ConfigPath) || new FileInfo(ConfigPath).Length == 0)
        {
            m_Loaded = true; 
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Perfabs/Ships/Common/First"));
            m_Ships.Add(obj.GetComponent<Ship>());
            addItem(Item.ItemsType.WEAPON_SMALL_KINETICS_LIGHT_MACHINE_GUN, 2);
            addItem(Item.ItemsType.WEAPON_SMALL_KINETICS_TONGUE_38, 2);
            return;
        }
        using (FileStream fs = new FileStream(ConfigPath, FileMode.Open, FileAccess.Read))
        {
            FileInfo fileInfo = new FileInfo(ConfigPath);
            byte[] buffer = new byte[fileInfo.Length];
            fs.Read(buffer, 0, (int)fileInfo.Length);
            fs.Close();
            content = System.Text.Encoding.Default.GetString(buffer);
        }
        if (content.Length == 0)
        {
            // If the decoded text is empty, m_Loaded stays false, so a later save() refuses to
            // write.
            return;
        }
        JsonData json = JsonMapper.ToObject(content);
        load(json);
    }

    public void load(JsonData json)
    {
        // Only ships and items are wiped first. Every other field keeps its current value whenever
        // its key is absent.
        clear();

        IDictionary<string, JsonData> jsonObj = json.ValueAsObject();

        if (jsonObj.ContainsKey("DelvelopmentMode"))
            m_DevelopmentMode = jsonObj["DelvelopmentMode"].ValueAsBoolean();

        if(jsonObj.ContainsKey("Money"))
          m_Money = json["Money"].ValueAsInt();

        if(jsonObj.ContainsKey("DriveLevel"))
            m_DriveLevel = (Driver.DriveLevel)jsonObj["DriveLevel"].ValueAsInt();

        if(jsonObj.ContainsKey("BattleLevel"))
            m_BattleLevel = jsonObj["BattleLevel"].ValueAsInt();

        if (jsonObj.ContainsKey("EasyOperation"))
            m_EasyOperation = jsonObj["EasyOperation"].ValueAsBoolean();

        if(jsonObj.ContainsKey("UIScale"))
            m_UIScale = (float)jsonObj["UIScale"].ValueAsDouble();

        if (jsonObj.ContainsKey("OpenAudio"))
            OpenAudio = jsonObj["OpenAudio"].ValueAsBoolean();

        // 读取彩票
        int todaySeed = UtilsGame.GetSeedToday();
        if (jsonObj.ContainsKey("Lottery"))
        {
            IDictionary<string, JsonData> jsonLottery = jsonObj["Lottery"].ValueAsObject();
            if (jsonLottery.ContainsKey("LastTermNumber"))
            {
                m_LotteryLastTermNumber = jsonLottery["LastTermNumber"].ValueAsInt();
            }
            if (jsonLottery.ContainsKey("CurTermNumber"))
            {
                m_LotteryCurTermNumber = jsonLottery["CurTermNumber"].ValueAsInt();
            }
            JsonData list = null;
            if (todaySeed - 1 == m_LotteryCurTermNumber && jsonLottery.ContainsKey("CurTerm"))
            {
                m_LotteryLastTermNumber = todaySeed - 1;
                m_LotteryCurTermNumber = -1;
                list = jsonLottery["CurTerm"];
            }
            else if(todaySeed - 1 == m_LotteryLastTermNumber && jsonLottery.ContainsKey("LastTerm"))
            {
                list = jsonLottery["LastTerm"];
            }

            if(list != null)
            { 
                m_LotteryLastTerm.Clear();
                for (int i = 0; i < list.Count; ++i)
                {
                    int number = list[i].ValueAsInt();
                    m_LotteryLastTerm.Add(number);
                }
            }

            if (todaySeed == m_LotteryCurTermNumber && jsonLottery.ContainsKey("CurTerm"))
            {
                m_LotteryCurTerm.Clear();
                for (int i = 0; i < jsonLottery["CurTerm"].Count; ++i)
                {
                    int number = jsonLottery["CurTerm"][i].ValueAsInt();
                    m_LotteryCurTerm.Add(number);
                }
            }
        }
        // 驾照考核
        if(jsonObj.ContainsKey("DriveLicenseState") )
        {
            IDictionary<string, JsonData> license = jsonObj["DriveLicenseState"].ValueAsObject();
            // Rows are looked up by key DriveLevel plus the index. At most EXAMINATION_NUMBER
            // values per row are taken, and a shorter array leaves the remaining cells unchanged.
            for (int j = 0; j < DriveLicenseState.Length; j++)
            {
                if (license.ContainsKey("DriveLevel" + j))
                {
                    IList<JsonData> value = license["DriveLevel" + j].ValueAsArray();
                    for (int k = 0; k < value.Count && k < DriveLicenseState.GetLength(1); k++)
                    {
                        DriveLicenseState[j, k] = value[k].ValueAsInt();
                    }
                }
            }
        }


        if (jsonObj.ContainsKey("Ships"))
        {
            for (int i = 0; i < json["Ships"].Count; ++i)
            {
                // Ships that fail to load are skipped, so later ships move up in the list and a
                // saved SelectShip index can then point at a different ship or fall out of range
                // to -1. Loaded ships start inactive.
                Ship ship = Ship.loadByJson(json["Ships"][i]);
                if (ship) {
                    ship.gameObject.SetActive(false);
                    m_Ships.Add(ship);
                }
            }
        }
        // 选择飞船不需要加入飞船列表
        if (jsonObj.ContainsKey("SelectShip"))
        {
            SelectShip = json["SelectShip"].ValueAsInt();
        }
        // 读取道具
        if (jsonObj.ContainsKey("Items"))
        {
            var items = json["Items"].ValueAsObject();
            foreach (var item in items)
            {
                string name = item.Key;
                int number = item.Value.ValueAsInt();
                // Names the factory does not recognise are logged and dropped. Recognised names
                // are keyed by the type ItemFactory maps them to.
                Item inner = ItemFactory.Instance.createItem(name);
                if (inner != null)
                {
                    inner.m_Number = number;
                    m_Items.Add(ItemFactory.Instance.GetItemType(name), inner);
                }
                else {
                    Debug.LogWarning("not found item :" + name);
                }
            }
        }
        // 读取商店
        if (jsonObj.ContainsKey("Shop"))
        {
            IDictionary<string, JsonData> jsonShop = jsonObj["Shop"].ValueAsObject();
            if(jsonShop.ContainsKey("UpdateDate"))
            {
                m_ShopUpdateDate = jsonShop["UpdateDate"].ValueAsInt();
            }
            // 读取武器商店
            if (jsonShop.ContainsKey("Weapon"))
            {
                // The shop lists are replaced only when their key is present; otherwise purchases
                // already in memory stay.
                Instance.m_WeaponShopBuyIndices.Clear();
                IList<JsonData> value = jsonShop["Weapon"].ValueAsArray();
                for (int i = 0; i < value.Count; ++i)
                {
                    Instance.m_WeaponShopBuyIndices.Add(value[i].ValueAsInt());
                }
            }
            // 读取飞船商店
            if (jsonShop.ContainsKey("Ship"))
            {
                Instance.m_ShipShopBuyIndices.Clear();
                IList<JsonData> value = jsonShop["Ship"].ValueAsArray();
                for (int i = 0; i < value.Count; ++i)
                {
                    Instance.m_ShipShopBuyIndices.Add(value[i].ValueAsInt());
                }
            }
        }
       
        // Set only after every section has been read, which unblocks save().
        m_Loaded = true;
    }
    public void clear()
    {
        m_Ships.Clear();
        m_Items.Clear();
    }

    // 游戏场景读取完毕会调用读取一次
    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Resetting m_Loaded first keeps save() blocked until this reload finishes.
        m_Loaded = false;
        load();
    }
    // 游戏场景卸载会卸载数据
    public void OnUnSceneLoaded(Scene scene)
    {
        clear();
        // The handler unsubscribes itself, so it runs for one scene unload per subscription.
        SceneManager.sceneUnloaded -= OnUnSceneLoaded;
    }


	/// <summary>
	/// Concrete subclass of UnityEvent&lt;Ship&gt;, invoked by the SelectShip setter with the newly
	/// selected ship.
	/// </summary>
	public class CurrentShipSwitched : UnityEvent<Ship> {}	
}
