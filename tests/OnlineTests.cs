/*
 * Drives the game's online mode end to end through the Commands harness. Room boots a profile,
 * grants a licence, picks and saves the first ship, and hosts a room, optionally adding a second
 * client named Bob. Fight readies the host and starts a match. The tests then check hosting, the
 * lobby's room list, joining, leaving, readiness rules, medals at a match's end, chat, and message
 * serialization. Every test keeps its harness in the shared field c and reaches the server through
 * the static NetworkManager singleton, so Dispose must stop a running host before the next test
 * can host again.
 */
using System;
using System.Linq;
using Host;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OnlineTests : IDisposable
{
    /// <summary>
    /// Set by Room or Boot.Start at the top of each test; Fight and the assertions all run commands
    /// through this same instance.
    /// </summary>
    Commands c;

    /// <summary>
    /// The cast throws InvalidCastException if the active manager is not an OnlineManager, so these
    /// helpers only work once the online scenes have set it up.
    /// </summary>
    static OnlineManager Manager => (OnlineManager)NetworkManager.singleton;
    /// <summary>
    /// In these tests slot 0 is always the host's own player and slot 1 is Bob, as the
    /// Assert.Single and Others[0] checks below confirm.
    /// </summary>
    static PlayerNetwork Slot(int i) => (PlayerNetwork)Manager.roomSlots[i];
    static string Scene => SceneManager.GetActiveScene().name;

    // A licence (the log panel's command), the first ship selected and saved, then the lobby; a room hosted, Bob joined.
    Commands Room(bool join = true)
    {
        c = Boot.Start();
        c.Run("click LogsPanel.OnCommandComplate MaxDriveLicense");
        c.Run("click ShipSwitchItem.onSelectedClicked");
        c.Run("click Main.OnQuitClicked");
        c.Run("click RobbyPanel.OnEnabledClicked");
        c.Run("click RobbyPanel.OnCreateRoomClicked");
        // Two frames let the new host and its room scene come up before anyone joins.
        c.Frames(2);
        if (join)
        {
            // The joined client is then reachable as c.Others[0]; three frames let its connection
            // and player reach the host.
            c.Run("join Bob");
            c.Frames(3);
        }
        return c;
    }

    /// <summary>
    /// Only the host readies here, because Bob shows as ready as soon as he joins. Two frames carry
    /// the ready state to the server before Start is clicked. The start click's output plus three
    /// more frames is returned, so callers can search it for toasts.
    /// </summary>
    string Fight()
    {
        c.Run("click RoomPlayersPanel.OnReadyClicked");
        c.Frames(2);
        return c.Run("click RoomPlayersPanel.OnStartClicked") + c.Run("frames 3");
    }

    /// <summary>
    /// xUnit makes a fresh instance per test and calls this after each one. Discovery and the host
    /// are stopped only while a session is active, so a test that never hosted skips them.
    /// </summary>
    public void Dispose()
    {
        NetworkManager.singleton.GetComponent<RoomListFindout>().isPlaying = false;
        if (NetworkManager.singleton && NetworkManager.singleton.isNetworkActive)
        {
            NetworkManager.singleton.GetComponent<RoomListFindout>().StopDiscovery();
            NetworkManager.singleton.StopHost();
        }
    }

    [Fact]
    public void LobbyIsRefusedWithoutALicence()
    {
        c = Boot.Start();
        // Without the licence command the lobby button only raises a toast, and the lobby panel
        // stays inactive.
        Assert.Contains("[Toast] 你没有驾驶船，你可以去船坞看看。", c.Run("click RobbyPanel.OnEnabledClicked"));
        Assert.False(Commands.Everything().Single(g => g.GetComponent<RobbyPanel>()).activeSelf);
    }

    [Fact]
    public void HostingOpensTheAdvertisedRoomWithTheCommandersPlayerAndShip()
    {
        Room(false);
        Assert.Equal("OnlineRoom", Scene);
        Assert.True(NetworkServer.active && NetworkClient.isConnected);
        // The advertised name is the commander's name followed by "'s room".
        Assert.Equal(Commander.Instance.m_Name + "'s room", Manager.GetComponent<RoomListFindout>().roomName);
        // Without a join, the host's own player is the only slot.
        PlayerNetwork me = Assert.IsType<PlayerNetwork>(Assert.Single(Manager.roomSlots));
        Assert.Same(me, Player.Instance.m_PlayerNetwork);
        Assert.True(me.isLocalPlayer);
        Assert.Equal(Commander.Instance.m_Name, me.m_PlayerName);
        // This is the prefab path of the ship selected in Room.
        Assert.Equal("Perfabs/Ships/Common/First", me.m_CurrentShipMessage.m_ShipPath);
    }

    [Fact]
    public void RefreshListsTheOpenRoomAndHidesItOnceInPlay()
    {
        Room();
        // Backing out to the lobby leaves the host running, so the listing shows this room with 2
        // of 4 players.
        c.Run("click OnlineRoom.OnBackClicked");
        string shown = c.Run("click RobbyPanel.SetActive True");
        Assert.Contains("RobbyPanelItem(Clone)/m_NameL: " + Commander.Instance.m_Name + "'s room", shown);
        Assert.Contains("RobbyPanelItem(Clone)/m_NumberL: 2/4", shown);
        RobbyPanelItem row = UnityEngine.Object.FindObjectOfType<RobbyPanelItem>();

        // Once the room is marked as playing, a discovery round hides its existing row and a
        // refresh removes all rows, so rooms in play drop out of the list.
        Manager.GetComponent<RoomListFindout>().isPlaying = true;
        c.Run("click RoomListFindout.BroadcastDiscoveryRequest");
        Assert.False(row.gameObject.activeSelf);
        c.Run("click RobbyPanel.OnRefreshClicked");
        c.Frames(1);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<RobbyPanelItem>());
    }

    [Fact]
    public void JoiningARowStartsTheClientAtTheRoomsAddress()
    {
        Room(false);
        c.Run("click OnlineRoom.OnBackClicked");
        c.Run("click RobbyPanel.SetActive True");
        // This process's own client is already in its room: Mirror refuses a second start.
        Assert.Contains("Client already started.", c.Run("click RobbyPanelItem.OnJointClicked"));
        // The connecting panel opens before the failed start, and it stays open.
        Assert.True(UnityEngine.Object.FindObjectOfType<RobbyPanel>().m_ConnectingPanel.activeSelf);
        // With Info cleared the row has no room to join, so the click gives the invalid-room toast
        // instead.
        UnityEngine.Object.FindObjectOfType<RobbyPanelItem>().Info = null;
        Assert.Contains("[Toast] 无效房间。", c.Run("click RobbyPanelItem.OnJointClicked"));
    }

    [Fact]
    public void LeavingStopsTheRoomItsAdvertAndTheOthersConnection()
    {
        Room();
        // Disconnecting ends the session, goes back to Main and drops Bob's client. The lobby then
        // lists nothing, because the room is no longer advertised.
        c.Run("click RoomPlayersPanel.OnDisconnectClicked");
        c.Frames(1);
        Assert.False(UtilsGame.IsOnline());
        Assert.Equal("Main", Scene);
        Assert.False(c.Others[0].isConnected);
        c.Run("click RobbyPanel.SetActive True");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<RobbyPanelItem>());
    }

    [Fact]
    public void RoomShowsNamesAndReadyMarksAndStartsOnlyWhenAllTwoAreReady()
    {
        Room(false);
        // Alone, even a ready host is refused by Start. Cancelling the ready afterwards leaves the
        // host not ready when Bob arrives.
        c.Run("click RoomPlayersPanel.OnReadyClicked");
        c.Frames(1);
        Assert.Contains("[Toast] 你不可以自己跟自己打！", c.Run("click RoomPlayersPanel.OnStartClicked"));
        c.Run("click RoomPlayersPanel.OnCancleReadyClicked");
        Assert.Contains("RoomPlayerItem(Clone)/m_NameL: Bob", c.Run("join Bob") + c.Run("frames 3"));
        RoomPlayerItem bob = UnityEngine.Object.FindObjectsOfType<RoomPlayerItem>().Single(i => i.m_Player.m_PlayerName == "Bob");
        // Bob is already marked ready, so the refusal that follows comes from the host not being
        // ready.
        Assert.True(bob.m_ReadyL.gameObject.activeSelf && !bob.m_NotReadyL.gameObject.activeSelf);
        Assert.Contains("[Toast] 还有人没有准备！", c.Run("click RoomPlayersPanel.OnStartClicked"));
        Assert.Equal("OnlineRoom", Scene);
        Fight();
        Assert.Equal("OnlineFight", Scene);
        // Starting the match sets the playing flag, which hides the room from lobby discovery.
        Assert.True(Manager.GetComponent<RoomListFindout>().isPlaying);
        // Back in the room nobody here is ready; Bob readies again, and a second round starts.
        c.Run("click OnlineFight.OnBackClicked");
        c.Frames(1);
        Assert.False(Slot(0).readyToBegin);
        Assert.Contains("[Toast] 还有人没有准备！", c.Run("click RoomPlayersPanel.OnStartClicked"));
        Fight();
        Assert.Equal("OnlineFight", Scene);
    }

    [Fact]
    public void LastShipAliveWinsTheWinMedalThenAllGoBackToTheRoomAndMain()
    {
        Room();
        Fight();
        // Bob's ship is spawned at a different position and under a different influence, so the
        // two ships are on opposing sides.
        Ship mine = Slot(0).m_Ship, bobs = Slot(1).m_Ship;
        Assert.Same(mine, UnityEngine.Object.FindObjectOfType<Control>().ControlShp);
        Assert.NotEqual(mine.transform.position, bobs.transform.position);
        Assert.NotEqual(mine.m_ShipStruct.m_Influence, bobs.m_ShipStruct.m_Influence);
        // On Bob's own client, his ship is that client's local player.
        Assert.Same(bobs.gameObject, c.Others[0].localPlayer.gameObject);

        // Zero structure kills Bob's ship; three frames let the death register and the rewards be
        // handed out.
        bobs.m_ShipStruct.StructurePoint = 0;
        string end = c.Run("frames 3");
        Assert.True(Slot(1).m_IsDeath);
        Assert.Contains("SopilsOfWarGrad/ItemPerviewIcon(Clone)/ItemName: 干掉别人的勋章", end);
        // The surviving host gets exactly one win medal and no loss medal.
        Assert.Equal(1, Player.Instance.Items[Item.ItemsType.MATERIAL_PROP_WIN_MEDAL].m_Number);
        Assert.False(Player.Instance.Items.ContainsKey(Item.ItemsType.MATERIAL_PROP_LOSE_MEDAL));

        c.Run("click OnlineFight.OnBackClicked");
        c.Frames(1);
        Assert.Equal("OnlineRoom", Scene);
        // Returning to the room clears both death flags, the host's ready flag and the playing
        // flag.
        Assert.False(Slot(0).m_IsDeath || Slot(1).m_IsDeath || Slot(0).readyToBegin || Manager.GetComponent<RoomListFindout>().isPlaying);
        c.Run("click OnlineRoom.OnBackClicked");
        Assert.Equal("Main", Scene);
        Assert.False(Slot(0).readyToBegin);
    }

    [Fact]
    public void TheDeadPlayerGetsTheLossMedal()
    {
        Room();
        Fight();
        // This is the reverse case: the host's own ship dies, so the host gets the loss medal.
        Slot(0).m_Ship.m_ShipStruct.StructurePoint = 0;
        c.Frames(3);
        Assert.True(Slot(0).m_IsDeath);
        Assert.Equal(1, Player.Instance.Items[Item.ItemsType.MATERIAL_PROP_LOSE_MEDAL].m_Number);
        Assert.False(Player.Instance.Items.ContainsKey(Item.ItemsType.MATERIAL_PROP_WIN_MEDAL));
    }

    [Fact]
    public void ChatLinesGoToEveryPlayersLog()
    {
        Room();
        // A line in the log panel that is not a known word is sent as chat. It is toasted and
        // logged locally, and reaches Bob's client as an RPC that his log records.
        string mine = c.Run("click LogsPanel.OnCommandComplate hello") + c.Run("frames 1");
        Assert.Contains("[Toast] " + Commander.Instance.m_Name + "：hello", mine);
        Assert.Contains("LogsPanel/m_MessageParent/Text(Clone): " + Commander.Instance.m_Name + "：hello", mine);
        Assert.Contains(c.Others[0].log, l => l.EndsWith("RpcShowPlayerMessage(" + Commander.Instance.m_Name + "：hello)"));
        // The command runs on Bob's client, and one frame later the host shows his line as a
        // toast.
        c.Others[0].Run(() => Slot(1).CmdSendPlayerMessage("Bob：hi"));
        Assert.Contains("[Toast] Bob：hi", c.Run("frames 1"));
    }

    [Fact]
    public void MessagesRoundTripThroughTheGeneratedSerializers()
    {
        c = Boot.Start();
        // Weapon slot 1 gets a non-default type string so the round trip is checked on a changed
        // field.
        ShipNetworkMessage ship = Player.Instance.m_Ships[0].SaveToNetworkMessage();
        ship.m_ShipStruct.m_Weapons[1].m_TypeS = "WEAPON_SMALL_KINETICS_TONGUE_38";
        // ulong.MaxValue checks that all 64 bits of the id survive the trip.
        DiscoveryResponse room = new DiscoveryResponse { serverId = 7, host = "localhost", name = "A's room", numPlayers = 2, numPlayersMax = 4, isPlaying = true, steamId = ulong.MaxValue, uri = Transport.activeTransport.ServerUri() };
        NetworkWriter writer = new NetworkWriter();
        writer.Write(ship);
        writer.Write(room);
        NetworkReader reader = new NetworkReader(writer.ToArray());
        ShipNetworkMessage shipBack = reader.Read<ShipNetworkMessage>();
        DiscoveryResponse roomBack = reader.Read<DiscoveryResponse>();
        // Nothing is left over, so the two reads consumed exactly the bytes that the two writes
        // produced.
        Assert.Equal(0, reader.Remaining);
        // Written again, what was read gives the same bytes: no field is lost or shifted.
        NetworkWriter again = new NetworkWriter();
        again.Write(shipBack);
        again.Write(roomBack);
        Assert.Equal(writer.ToArray(), again.ToArray());
        Assert.Equal(new object[] { "Perfabs/Ships/Common/First", "初号", 1000f, "WEAPON_SMALL_KINETICS_TONGUE_38" },
            new object[] { shipBack.m_ShipPath, shipBack.m_ShipStruct.m_Name, shipBack.m_ShipStruct.StructurePoint, shipBack.m_ShipStruct.m_Weapons[1].m_TypeS });
        Assert.Equal(new object[] { 7, "localhost", "A's room", 2, 4, true, ulong.MaxValue, room.uri },
            new object[] { roomBack.serverId, roomBack.host, roomBack.name, roomBack.numPlayers, roomBack.numPlayersMax, roomBack.isPlaying, roomBack.steamId, roomBack.uri });
    }
}
