/// <summary>
/// The factions. Two influences are hostile when both are set and they differ; each room player
/// gets an influence of its own.
/// </summary>
public class InfluenceMG
{
    public const string INFLUENCE_PLAYER = "Player";
    public const string INFLUENCE_EARTH = "Earth";
    public const string INFLUENCE_FIRE_STAR = "FireStar";
    public const string INFLUENCE_FOLK = "Folk";
    public const string INFLUENCE_OTHER = "Other";
    public const string INFLUENCE_BLACKMARK = "BlackMark";

    private static InfluenceMG s_Instance = new InfluenceMG();

    public static InfluenceMG get()
    {
        return s_Instance;
    }

    // The influences are constants, so there is nothing to set up or release.
    public void Init()
    {
    }

    public void Clear()
    {
    }

    public bool isHostile(string influence1, string influence2)
    {
        return !string.IsNullOrEmpty(influence1) && !string.IsNullOrEmpty(influence2) && influence1 != influence2;
    }

    public string GetPlayer(int index)
    {
        return INFLUENCE_PLAYER + index;
    }
}
