// Host: builds, in code, the objects of each scene the game loads (Unity's scene files are not in the project), as SceneManager.SceneBuilder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host;

public static class Scenes
{
    // Each scene: its roots ("-Type" starts inactive, the game shows it; "A+B" puts B beside A), then after ":" the enemy fleet, the player's side
    // and the ship the scene puts under the player's control (a ship "Name@Y" stands at that distance ahead; "~Name" has no pilot: a still, unarmed target).
    static readonly Dictionary<string, string> Table = @"
Main=Main Shop+Image MenuTab WeaponFilterPanel BlindBox ShipSwitchPanel -ShipDescriptionPanel -WeaponDescriptionPanel -WeaponSwitchPanel EditorMode ShipConfig Control -WeaponGroupPanel LicensePanel -LicenseBook -ActorPanel SettingPanel StockPanel NumberLine -NumberBoxChooseLine LotteryLastTermPanel MineFiledPanel BattlePanel -RobbyPanel LogsPanel -AndroidControlePanel SoundsPlayer SpeakPronounce+PronounceCore
RandomFight=RandomLevel
BattleLevel1=BattleLevel1:VegetableBird VegetableBird VegetableBird:First First
BattleLevel2=BattleLevel2:Cat Cat:AmyDonkey
BattleLevel3=BattleLevel3:Rider:First
BattleLevel4=BattleLevel4:Byte Byte Byte Rider Rider:OutPost
BattleLevel5=BattleLevel5:MiddleOutpost Sepia IntenseFall
BattleLevel6=BattleLevel6:Cat Hammer Byte Byte:Tank Guardian Rider
No23=No23
MoveExaminationD=ExaminationMove
MoveExaminationC=ExaminationMove:::AmyDonkey
MoveExaminationB=ExaminationMove:Byte@29::Valhalla
ShotExaminationD=ExaminationShot:~VegetableBird@12 ~VegetableBird@16
ShotExaminationC=ExaminationShot:~Cat@12::AmyDonkey
ShotExaminationB=ExaminationShot:~Byte@15 ~Byte@25::Valhalla
RealFightExaminationD=ExaminationRealFight:Byte Byte
RealFightExaminationC=ExaminationRealFight:First First First::AmyDonkey
RealFightExaminationB=ExaminationRealFight:Byte@30 Cat@55 Hammer@80::Valhalla
OnlineFight=OnlineFight LogsPanel
OnlineRoom=OnlineRoom+SceneSwiter Control RoomPlayersPanel LogsPanel".Trim().Split('\n').Select(l => l.Trim().Split('=')).ToDictionary(l => l[0], l => l[1]);
    // The roots of a fight scene besides its level (added where the scene does not list Control).
    const string Fight = " Control FightPanel LevelShutPanel SkillIcon AndroidControlePanel RotWidget";
    // GameObject fields that hold a panel ("*": a prefab) of a type that their name does not spell.
    static readonly Dictionary<string, string> Alias = new Dictionary<string, string>
    {
        ["m_CommodityItem"] = "*CommodityItem", ["m_CommodityShip"] = "*CommodityShip", ["m_ShipSwitcheItem"] = "*ShipSwitchItem", ["m_AndroidControle"] = "AndroidControlePanel",
    };
    // The scene's listeners: that Toggle, Slider or InputField ("*": each) calls the method when changed or edited.
    static readonly string[] Listeners =
    {
        "SettingPanel.FullScreen.OnFullScreenChanged", "SettingPanel.EasyOpration.OnEasyOperationChanged", "SettingPanel.AudioToggle.OnShutupChanged",
        "SettingPanel.UIScaler.OnUIScaleChanged", "ActorPanel.m_Name2.OnChangedName", "WeaponFilterPanel.*.OnFilterChanged",
    };
    // Fields that the game sets itself, or leaves empty on purpose.
    static readonly string[] Skip = { "m_DescriptionPanel", "m_FindoutDiscovery", "m_BindObj" };
    // The scenes' root types: where a scene has none, a field of that type stays empty.
    static readonly HashSet<string> Roots = Table.Values.Append(Fight).SelectMany(v => v.Split(':')[0].Split(' ')).Select(r => r.TrimStart('-').Split('+')[0]).ToHashSet();
    static readonly Assembly Game = typeof(SystemManager).Assembly;
    static readonly Dictionary<Type, GameObject> Prefabs = new Dictionary<Type, GameObject>();
    static List<Component> s_Shared;
    static Dictionary<string, GameObject> s_Named;
    static List<GameObject> s_Wake = new List<GameObject>();
    static bool s_Started;

    public static IEnumerable<string> Names => Table.Keys;

    // As Unity's start: the serializers once, the data folder, the scene hook, then the launch scene.
    public static void Start(string dataDir)
    {
        if (!s_Started)
        {
            Mirror.GeneratedNetworkCode.InitReadWriters();
            s_Started = true;
        }
        Application.persistentDataPath = Directory.CreateDirectory(dataDir).FullName;
        // Fresh profiles, as in a new process: they load from this folder.
        SceneManager.sceneLoaded -= Player.Instance.OnSceneLoaded;
        Player.Instance = (Player)Activator.CreateInstance(typeof(Player), true);
        Commander.m_Instance = null;
        SceneManager.SceneBuilder = Build;
        SceneManager.LoadScene("Main");
    }

    // The component type of that name in the game or the assemblies it uses (UnityEngine, Mirror, Plugins).
    public static Type Find(string name) => Types.GetValueOrDefault(name);
    static readonly Dictionary<string, Type> Types = Game.GetReferencedAssemblies().Select(Assembly.Load).Prepend(Game).SelectMany(a => a.GetTypes())
        .Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    public static void Build(string scene)
    {
        string[] spec = (Table.GetValueOrDefault(scene) ?? throw new ArgumentException("no scene " + scene)).Split(':');
        s_Named = new Dictionary<string, GameObject>();
        GameObject cam = Make("Main Camera", null, "Camera", "AudioListener");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Make("EventSystem", null, "EventSystem");
        Transform canvas = Make("Canvas", null, "Canvas").transform;
        canvas.tag = "Canvas";
        // SystemManager wakes first: its Awake makes the pools, factories and network manager that the rest use.
        SystemManager system = Make("SystemManager", null, "SystemManager").GetComponent<SystemManager>();
        system.OnlineManagerCommonPerfab = Resources.Load<GameObject>("Perfabs/Network/OnlineManager").GetComponent<OnlineManager>();
        Wake();
        List<Component> made = new List<Component>();
        foreach (string root in (spec[0] + (spec[0].Contains("Control") ? "" : Fight)).Split(' '))
        {
            string[] types = root.TrimStart('-').Split('+');
            Type t = Find(types[0]);
            GameObject go = Make(types[0], typeof(Level).IsAssignableFrom(t) || t == typeof(Control) ? null : canvas, types);
            if (root[0] == '-')
            {
                s_Wake.Remove(go);
            }
            made.AddRange(go.GetComponents<Component>().Skip(1));
        }
        s_Shared = made.Where(c => c.GetType().Assembly == Game).Append(cam.GetComponent<Camera>()).ToList();
        Level level = made.OfType<Level>().FirstOrDefault();
        if (level)
        {
            WireLevel(level, scene, spec.Skip(1).Select(f => f.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Concat(Enumerable.Repeat(new string[0], 3)).ToArray());
        }
        foreach (Component c in made)
        {
            Fill(c, 0, false);
            Listen(c);
        }
        LevelShutPanel shut = s_Shared.OfType<LevelShutPanel>().FirstOrDefault();
        if (shut)
        {
            // The end of the fight shows these.
            foreach (Component ui in new Component[] { shut.SucceedL, shut.LoseL, shut.SucceedDescriptionL, shut.LoseDescriptionL, level.SucceedB, level.LoseB })
            {
                ui.gameObject.SetActive(false);
            }
        }
        Wake();
    }

    // A scene root, inactive until Wake, with the components named.
    static GameObject Make(string name, Transform parent, params string[] types)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        Array.ForEach(types, t => go.AddComponent(Find(t) ?? throw new ArgumentException("no component type " + t)));
        s_Wake.Add(go);
        return go;
    }

    static void Wake()
    {
        s_Wake.ForEach(go => go.SetActive(true));
        s_Wake.Clear();
    }

    static GameObject Child(string name, Transform parent, float x = 0, float y = 0, float angle = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        go.transform.localEulerAngles = new Vector3(0, 0, angle);
        return go;
    }

    // Fills the null Component and GameObject fields (public or [SerializeField]) that the game's classes declare.
    static void Fill(Component c, int depth, bool prefab)
    {
        for (Type t = c.GetType(); t.Assembly == Game; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !Skip.Contains(f.Name) && !(f.GetValue(c) as Object) && Value(f, c.transform, depth, prefab) is object v)
                {
                    f.SetValue(c, v);
                }
            }
        }
    }

    // A field's value: a prefab, the scene's one object of that type, or a new child (a blank one for a GameObject).
    static object Value(FieldInfo f, Transform parent, int depth, bool prefab)
    {
        Type ft = f.FieldType;
        bool isGo = ft == typeof(GameObject);
        if (!isGo && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft.Assembly != Game && !(ft.Namespace ?? "").StartsWith("UnityEngine")))
        {
            return null;
        }
        string n = Alias.GetValueOrDefault(f.Name) ?? Regex.Replace(f.Name, "^m_", "");
        Type want = isGo ? Find(Regex.Replace(n, "^[*]|(Perfab|Prefab|Profab)$", "")) : ft;
        if (Regex.IsMatch(n, "^[*]|(Perfab|Prefab|Profab)$"))
        {
            GameObject p = Prefab(want ?? typeof(Transform));
            return isGo ? p : p.GetComponent(want);
        }
        Component shared = prefab ? null : s_Shared.FirstOrDefault(s => want != null && want.IsInstanceOfType(s));
        if (shared || want != null && want.Assembly == Game && (prefab || depth >= 2 || Roots.Contains(want.Name) || typeof(Mirror.NetworkBehaviour).IsAssignableFrom(want)))
        {
            return isGo && shared ? shared.gameObject : shared;
        }
        // The roots' blank objects of one name are one object (the shop's panels that MenuTab switches).
        if (isGo && want == null && !prefab && depth == 0 && s_Named.TryGetValue(f.Name, out GameObject named))
        {
            return named;
        }
        GameObject go = Child(f.Name, parent);
        if (want == null)
        {
            return prefab || depth > 0 ? go : s_Named[f.Name] = go;
        }
        Component comp = go.AddComponent(want);
        // As Unity's UI menu makes them: a Toggle on; an InputField showing its text in a Text child; a Text showing its label, here its field's name.
        (comp as Toggle)?.SetIsOnWithoutNotify(true);
        if (comp is InputField input)
        {
            input.textComponent = Child("Text", go.transform).AddComponent<Text>();
        }
        if (comp is Text text)
        {
            text.text = f.Name;
        }
        Fill(comp, depth + 1, prefab);
        return isGo ? go : comp;
    }

    static void Listen(Component c)
    {
        foreach (string[] l in Listeners.Select(l => l.Split('.')).Where(l => l[0] == c.GetType().Name))
        {
            MethodInfo m = c.GetType().GetMethod(l[2]);
            Action<object> call = v => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { v });
            foreach (FieldInfo f in c.GetType().GetFields().Where(f => l[1] == "*" || f.Name == l[1]))
            {
                (f.GetValue(c) as Toggle)?.onValueChanged.AddListener(v => call(v));
                (f.GetValue(c) as Slider)?.onValueChanged.AddListener(v => call(v));
                (f.GetValue(c) as InputField)?.onEndEdit.AddListener(v => call(v));
            }
        }
    }

    // A prefab asset carrying that type, its fields filled, built once.
    static GameObject Prefab(Type type)
    {
        if (!Prefabs.TryGetValue(type, out GameObject go))
        {
            go = Prefabs[type] = Resources.AsPrefab(new GameObject(type.Name));
            Fill(go.AddComponent(type), 0, true);
        }
        return go;
    }

    // A fleet: a Headquarters of that influence that sends its idle ships at target, its ships in a row.
    static Headquarters Fleet(string influence, GameObject target, float x, float y, float angle, params string[] ships)
    {
        Headquarters hq = Make("Headquarters", null, "Headquarters").GetComponent<Headquarters>();
        hq.transform.position = new Vector3(x, y);
        hq.Influence = influence;
        hq.Target = target;
        for (int i = 0; i < ships.Length; i++)
        {
            string[] at = ships[i].TrimStart('~').Split('@');
            GameObject ship = Object.Instantiate(Resources.Load<GameObject>(ShipPath(at[0])), new Vector3(x + 6 * i - 3 * (ships.Length - 1), at.Length > 1 ? float.Parse(at[1]) : y), Quaternion.Euler(0, 0, angle), hq.transform);
            ship.GetComponent<Driver>().enabled = ships[i][0] != '~';
        }
        return hq;
    }

    static string ShipPath(string name) => new[] { "Common", "Station", "NetWorkFriend" }.Select(d => "Perfabs/Ships/" + d + "/" + name).FirstOrDefault(p => Resources.Load<GameObject>(p).GetComponent<Ship>()) ?? throw new ArgumentException("no ship " + name);

    static void WireLevel(Level level, string scene, string[][] spec)
    {
        Transform lt = level.transform;
        string enemy = InfluenceMG.INFLUENCE_FIRE_STAR, player = InfluenceMG.INFLUENCE_PLAYER;
        level.BornPoint = Child("BornPoint", lt);
        // The move exam's ships wait beyond its far wall and the shot exam's where they stand; elsewhere the fleet comes at the born point.
        Headquarters enemies = spec[0].Length > 0 ? Fleet(enemy, level is ExaminationShot || level is ExaminationMove ? null : level.BornPoint, level is ExaminationMove ? 18 : 0, 30, 180, spec[0]) : null;
        level.TargetObj = enemies && !(level is ExaminationMove) ? enemies.gameObject : Child("TargetObj", lt);
        Headquarters friends = spec[1].Length > 0 ? Fleet(player, level.TargetObj, 0, -6, 0, spec[1]) : null;
        Ship first = friends ? friends.GetComponentInChildren<Ship>(true) : null;
        if (spec[2].Length > 0)
        {
            // The exam's own ship, fitted, under the player's control.
            Ship mine = Object.Instantiate(Resources.Load<GameObject>(ShipPath(spec[2][0])), level.BornPoint.transform.position, Quaternion.identity).GetComponent<Ship>();
            mine.m_WeaponSlots.ForEach(slot => slot.hasFixedWeapon());
            s_Shared.OfType<Control>().First().ControlShp = mine;
        }
        switch (level)
        {
            case RandomLevel r:
                r.m_BornPartner = Child("BornPartner", lt, 6, 0);
                r.m_BornEnemy1 = Child("BornEnemy1", lt, -8, 30, 180);
                r.m_BornEnemy2 = Child("BornEnemy2", lt, 8, 30, 180);
                r.m_EnemyTeam = Fleet(enemy, level.BornPoint, 0, 30, 0);
                r.m_PartnerTeam = Fleet(player, r.m_EnemyTeam.gameObject, 0, 0, 0);
                level.TargetObj = r.m_EnemyTeam.gameObject;
                break;
            case BattleLevel2 b:
                // The cargo ship heads for the far point.
                b.ProtectTarget = Child("ProtectTarget", lt, 0, 80);
                friends.Target = b.ProtectTarget;
                b.ProtectShip = first;
                break;
            case BattleLevel3 b:
                b.Brother = first;
                break;
            case BattleLevel4 b:
                b.ProtectShip = first;
                break;
            case MineFiledLevel m:
                // The recycle region round the born point; the field's stones in front of it.
                m.m_RecycleRegion = Collider(Child("RecycleRegion", lt, 0, -6), 16, 10, true).AddComponent<CollsionCallback>();
                Object[] stones = Resources.LoadAll("Perfabs/Stones/Level1").Concat(Resources.LoadAll("Perfabs/Stones/Level2")).ToArray();
                for (int i = 0; i < 8 && stones.Length > 0; i++)
                {
                    Object.Instantiate((GameObject)stones[i % stones.Length], level.TargetObj.transform).transform.localPosition = new Vector3(-14 + 4 * i, 14 + 6 * (i % 2));
                }
                break;
            case ExaminationMove e:
                // A lane between walls from the born point to the destination, a speed pad on the way: with a 90 degree turn, or
                // straight for the cargo (C) that the ship pushes to the destination and must not lose.
                bool cargo = scene.EndsWith("C");
                float[][] walls = cargo ? new[] { new float[] { -10, 25, 2, 60 }, new float[] { 10, 25, 2, 60 } }
                    : new[] { new float[] { -5, 9, 2, 30 }, new float[] { 11, 23, 34, 2 }, new float[] { 5, 4, 2, 20 }, new float[] { 16, 13, 24, 2 } };
                foreach (float[] w in walls)
                {
                    Set(Collider(Child("Wall", lt, w[0], w[1]), w[2], w[3], false).AddComponent(Find("ExaminationMoveField")), "m_Boss", e);
                }
                Collider(Child("SpeedPad", lt, 0, 10), 6, 2, true).AddComponent<AddSpeedPanel>();
                e.m_Destination = cargo ? Collider(Child("Destination", lt, 0, 50), 18, 4, true) : Collider(Child("Destination", lt, 24, 18), 4, 8, true);
                Component goal = e.m_Destination.AddComponent(Find("ExaminationMoveDestination"));
                Set(goal, "m_Boss", e);
                e.m_ExaminationPlace = e.m_ProtectedObject = level.TargetObj;
                if (cargo)
                {
                    e.m_ProtectedObject = Object.Instantiate(Resources.Load<GameObject>("Perfabs/Stones/Level1/Fe"), new Vector3(0, 4), Quaternion.identity, lt);
                    Set(goal, "m_CheckObj", e.m_ProtectedObject);
                }
                break;
            case OnlineRoom _:
                // The lobby is no stage: no ship placed, no win or loss, no fight screen.
                level.m_IsInLevel = false;
                break;
            case OnlineFight _:
                for (int i = 0; i < 4; i++)
                {
                    Child("Start" + i, lt, i % 2 * 30 - 15, i / 2 * 30 - 15, i * 90).AddComponent<Mirror.NetworkStartPosition>();
                }
                break;
        }
        if (level is BattleLevel battle)
        {
            battle.Level = scene[scene.Length - 1] - '0';
        }
        if (level is Examination exam)
        {
            exam.m_DriveLevel = (Driver.DriveLevel)Enum.Parse(typeof(Driver.DriveLevel), "LEVEL_" + scene[scene.Length - 1]);
            exam.m_TimeBigSucceedMax = exam.m_TimeMax / 2;
        }
    }

    static GameObject Collider(GameObject go, float w, float h, bool trigger)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        go.GetComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    static void Set(Component c, string field, object value) => c.GetType().GetField(field).SetValue(c, value);
}
