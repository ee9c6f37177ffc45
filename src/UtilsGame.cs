/*
 * Static gameplay helpers. They find the ship that owns an object by walking up its parents, check
 * Mirror network state and Steam availability, tell the player when no ship is being driven, and
 * price items with a seed that changes by date.
 */
using System;
using UnityEngine;
using Mirror;
public class UtilsGame
{

    /// <summary>
    /// The signature StockItem uses to report a clicked stock.
    /// </summary>
    public delegate void CallbackStock(Stock stock);

    static public bool IsNotOfShip(Ship ship, GameObject obj)
    {
        if ((obj == null) || (ship == null))
        {
            return false;
        }
        // Also true when obj belongs to no ship, since FindShip then returns null.
        var s = UtilsGame.FindShip(obj);
        return s != ship;
    }

    static public bool IsServer(GameObject obj)
    {
        // Each check short-circuits, so a null object or an inactive NetworkManager yields false.
        return (NetworkManager.singleton && NetworkManager.singleton.isNetworkActive && obj && obj.GetComponent<NetworkBehaviour>() && obj.GetComponent<NetworkBehaviour>().isServer);
    }

    //是否联网状态
    static public bool IsOnline()
    {
        // Requires the manager's own GameObject to be active as well as the network session.
        if ((NetworkManager.singleton != null) && NetworkManager.singleton.gameObject.activeSelf && NetworkManager.singleton.isNetworkActive)
        {
            return true;
        }
        return false;
    }


    static public void SpawnInServer(GameObject obj)
    {
        if (obj && NetworkManager.singleton && NetworkManager.singleton.isNetworkActive)
        {
            NetworkServer.Spawn(obj);
        }
    }


    static public Ship FindShip(GameObject obj)
    {
        // Walk up from obj through its parents. The first level with a Ship, or with a UAVFunction
        // whose Ship carries one, decides the result; reaching the root unmatched returns null.
        while (obj)
        {
            var ship = obj.GetComponent<Ship>();
            if (ship)
            {
                return ship;
            }

            var uav = obj.GetComponent<UAVFunction>();
            if (uav && uav.Ship && uav.Ship.GetComponent<Ship>())
            {
                return uav.Ship.GetComponent<Ship>();
            }

            if (obj.transform.parent)
            {
                obj = obj.transform.parent.gameObject;
            }
            else
            {
                obj = null;
            }
        }
        return null;
    }

    public static bool IsSteamMG()
    {
        var obj = GameObject.FindGameObjectWithTag("SteamMG");
        if (obj && obj.activeSelf && SteamManager.Initialized)
        {
            return true;
        }
        return false;
    }

    public static bool CheckSelectShip()
    {
        // Fails, and tells the player, when no drive level is set or there is no current ship.
        if (Player.Instance.m_DriveLevel == Driver.DriveLevel.LEVEL_NULL || Player.Instance.GetCurrentShip() == null)
        {
            MessageShow.Instance.Messaage("你没有驾驶船，你可以去船坞看看。");
            return false;
        }
        return true;
    }

    public static int GetSeedToday()
    {
        DateTime dt = DateTime.Now;
        // Whole-day seed from the local clock, Year*360 + Month*30 + Day, so prices stay fixed
        // within a day.
        return dt.Year * 360 + dt.Month * 30 + dt.Day;
    }

    public static int GetSeedNow()
    {
        DateTime dt = DateTime.Now;
        // Seconds since local midnight, from 0 to 86399.
        return (dt.Hour * 60 + dt.Minute) * 60 + dt.Second;
    }

    public static float GetPrice(Item item)
    {
        // rand returns [-1, 1), so k starts in [0, 2) and is clamped to [0.3, 1.7]. An item priced
        // 100 sells for 15 to 85, the same for all items of one type throughout a day.
        float k = UtilsMath.rand((int)item.m_Type, UtilsGame.GetSeedToday()) + 1.0f;
        k = Mathf.Clamp(k, 0.3f, 1.7f);
        return item.m_Price * 0.5f * k;
    }
}
