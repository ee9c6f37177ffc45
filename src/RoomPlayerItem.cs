/*
 * Room row that mirrors one PlayerNetwork's name and ready state every frame and removes itself
 * once that player object is gone.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.UI;

public class RoomPlayerItem : MonoBehaviour
{
    // NetworkComponent

    public Text m_NameL;
    public Text m_ReadyL;
    public Text m_NotReadyL;

    public PlayerNetwork m_Player;
    public RoomPlayersPanel m_Panel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Unity's null check is also true for a destroyed object; Destroy takes effect at frame
        // end, so the row still unregisters from m_Panel, which must be set.
        if (m_Player == null)
        {
            this.enabled = false;
            Destroy(this.gameObject);
            m_Panel.m_PlayerItems.Remove(this);
            return;
        }
        m_NameL.text = m_Player.m_PlayerName;
        if (m_Player.readyToBegin)
        {
            m_ReadyL.gameObject.SetActive(true);
            m_NotReadyL.gameObject.SetActive(false);
        }
        else
        {
            m_ReadyL.gameObject.SetActive(false);
            m_NotReadyL.gameObject.SetActive(true);
        }
    }
}
