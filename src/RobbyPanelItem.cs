/*
 * One lobby row: setting Info fills the name and player-count labels, and the join button forwards
 * Info to the OnJoint callback set by the lobby.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;

public class RobbyPanelItem : MonoBehaviour
{
    public delegate void CallbackResponse(DiscoveryResponse value);

    public Text m_NameL;
    public Text m_NumberL;
    public CallbackResponse OnJoint;
    private DiscoveryResponse m_Info;

    public DiscoveryResponse Info
    {
        get { return m_Info; }
        set
        {
            m_Info = value;
            // A null Info blanks the name but leaves the previous player count shown.
            if (m_Info != null)
            {
                m_NameL.text = m_Info.name;
                m_NumberL.text = m_Info.numPlayers + "/" + m_Info.numPlayersMax;
            }
            else
            {
                m_NameL.text = "";
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OnJointClicked()
    {
        // Without a callback or room data the click only shows an invalid-room message.
        if (OnJoint != null && Info != null)
        {
            OnJoint(Info);
        }
        else
        {
            MessageShow.Instance.Messaage("无效房间。");
        }
    }
}
