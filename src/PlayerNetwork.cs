using Mirror;
using UnityEngine;

/// <summary>
/// A player's slot in an online room: the commander's name, the ship it brings (uploaded before
/// the game starts), the ship it flies in the fight and whether that ship died. Chat lines go
/// through it to every player.
/// </summary>
public class PlayerNetwork : NetworkRoomPlayer
{
    [SyncVar]
    public bool m_IsDeath;
    [SyncVar]
    public Ship m_Ship;
    [SyncVar]
    public string m_PlayerName;
    public ShipNetworkMessage m_CurrentShipMessage;
    private Ship m_ControlledShip;

    public bool Networkm_IsDeath
    {
        get { return m_IsDeath; }
        set { SetSyncVar(value, ref m_IsDeath, 4UL); }
    }

    public Ship Networkm_Ship
    {
        get { return m_Ship; }
        set
        {
            if (value && value != m_Ship)
            {
                value.OnShipDestory.AddListener(OnShipDestory);
            }
            SetSyncVar(value, ref m_Ship, 8UL);
        }
    }

    public string Networkm_PlayerName
    {
        get { return m_PlayerName; }
        set { SetSyncVar(value, ref m_PlayerName, 16UL); }
    }

    public override void OnStartLocalPlayer()
    {
        Player.Instance.m_PlayerNetwork = this;
        Ship ship = Player.Instance.GetCurrentShip();
        CmdSetPlayer(Commander.Instance.m_Name, ship ? ship.SaveToNetworkMessage() : new ShipNetworkMessage(null, ""));
    }

    [Command]
    public void CmdSetPlayer(string playerName, ShipNetworkMessage ship)
    {
        SendCommandInternal(nameof(CmdSetPlayer), playerName, ship);
    }

    protected void UserCode_CmdSetPlayer(string playerName, ShipNetworkMessage ship)
    {
        Networkm_PlayerName = playerName;
        m_CurrentShipMessage = ship;
    }

    [Command]
    public void CmdSendPlayerMessage(string text)
    {
        SendCommandInternal(nameof(CmdSendPlayerMessage), text);
    }

    protected void UserCode_CmdSendPlayerMessage(string text)
    {
        RpcShowPlayerMessage(text);
    }

    [ClientRpc]
    public void RpcShowPlayerMessage(string text)
    {
        SendRPCInternal(nameof(RpcShowPlayerMessage), text);
    }

    // The toast also lands in the log panel through MessageShow's callback.
    protected void UserCode_RpcShowPlayerMessage(string text)
    {
        MessageShow.Instance.Messaage(text);
    }

    // The local player flies its ship once it is there.
    void Update()
    {
        if (isLocalPlayer && m_Ship && m_Ship != m_ControlledShip)
        {
            m_ControlledShip = m_Ship;
            Control control = FindObjectOfType<Control>();
            if (control)
            {
                control.ControlShp = m_Ship;
            }
        }
    }

    private void OnShipDestory(Ship ship)
    {
        if (isServer && ship == m_Ship)
        {
            Networkm_IsDeath = true;
        }
    }
}
