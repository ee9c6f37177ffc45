/*
 * Chat and log panel: MessageShow output arrives through the callback set in Start and is added as
 * new text rows, and lines typed into m_Command are sent over the network or echoed locally. The
 * panel hides itself after m_ShowDuration seconds of being visible, but the timer pauses while the
 * pointer is over it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mirror;

public class LogsPanel : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public InputField m_Command;

    public Text m_MessageProfab;

    public GameObject m_MessageParent;

    public GameObject m_Panel;

    private float m_ShowTimeCount;

    // Start is called before the first frame update
    void Start()
    {
        // Set here and cleared in OnDestroy; since it is a single field, a later panel's Start
        // replaces this one as the receiver.
        MessageShow.Instance.OnMessageCallback = AddMessage;
    }

    void Awake()
    {
        m_Command.onEndEdit.AddListener(OnCommandComplate);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            OnExpandClicked();
        }
        if (m_Panel.activeSelf)
        {
            // The countdown pauses while the pointer is inside; passing the 5-second default hides
            // the panel and resets the count.
            if (m_CountSwitch)
            {
                m_ShowTimeCount += Time.deltaTime;
            }
            if (m_ShowTimeCount > m_ShowDuration)
            {
                m_ShowTimeCount = 0;
                m_Panel.SetActive(false);
            }
        }
    }

    public void AddMessage(string value)
    {
        // Each message adds a row under m_MessageParent, resets its scale to 1 after reparenting
        // and re-shows the panel.
        Text text = Instantiate(m_MessageProfab);
        text.text = value;
        text.transform.SetParent(m_MessageParent.transform);
        text.transform.localScale = new Vector3(1, 1, 1);
        m_Panel.SetActive(true);
    }
    public void OnCommandComplate(string value)
    {
        if (value != "" && Player.Instance.m_PlayerNetwork)
        {
            Player.Instance.m_PlayerNetwork.CmdSendPlayerMessage(Commander.Instance.m_Name + "：" + value);
        }
        m_ShowTimeCount = 0.0f;
        // Offline there is no network echo, so the line is shown through MessageShow, which also
        // feeds it back into AddMessage.
        if (value != "" && (!NetworkManager.singleton || !NetworkManager.singleton.isNetworkActive))
        {
            MessageShow.Instance.Messaage(value);
        }
        m_Command.text = "";
        // Exact-match command words then change player or commander state directly; they have
        // already gone through the send and echo steps above.
        if (value == "OpenDevelopmentMode")
        {
            Player.Instance.m_DevelopmentMode = true;
        }
        if (value == "AddMoney")
        {
            Player.Instance.Money = 1000000;
        }
        if (value == "ClearMoney")
        {
            Player.Instance.Money = 0;
        }
        if (value == "MaxDriveLicense")
        {
            Player.Instance.m_DriveLevel = Driver.DriveLevel.LEVEL_AP;
        }
        if (value == "MaxBattleLevel")
        {
            Player.Instance.m_BattleLevel = 10;
        }
        if (value == "BecomeMember")
        {
            Commander.Instance.m_Member = 1;
        }
    }

    public void OnExpandClicked()
    {
        m_Panel.SetActive(!m_Panel.activeSelf);
    }
    private float m_ShowDuration = 5.0f;
    /// <summary>
    /// False while the pointer is inside the panel; set by the two pointer handlers below.
    /// </summary>
    private bool m_CountSwitch = true;

    public void OnPointerEnter(PointerEventData eventData)
    {
        m_CountSwitch = false;
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        m_CountSwitch = true;
    }
    private void OnDestroy()
    {
        MessageShow.Instance.OnMessageCallback = null;
    }
}
