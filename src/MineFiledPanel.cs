/*
 * Mine screen: holds the mining areas, shows the current one and charges its entrance fee. Once
 * the fee is paid, the player can enter the area's scene or dig idly here, where Update makes one
 * Dig roll per second, adds any found item to the player and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MineFiledPanel : MonoBehaviour
{
    public GameObject m_Tips;

    public Text m_TimeL;
    public Text m_NameL;
    public Text m_DescriptionL;

    public SceneSwiter m_SceneSwiter;

    public Button m_EntranceTicketB;
    public Text m_EntranceTicketT;

    private List<MineFiled> m_MineFileds = new List<MineFiled>();

    private MineFiled m_CurrentMineFiled;

    private MineFiled CurrentMineFiled
    {
        get { return m_CurrentMineFiled; }
        // Null is ignored; a new area resets the fee button to visible, meaning its fee is unpaid.
        set
        {
            if (value == null)
            {
                return;
            }
            m_CurrentMineFiled = value;
            m_NameL.text = value.Name;
            m_DescriptionL.text = value.Description;
            m_EntranceTicketT.text = "支付入场费：$" + m_CurrentMineFiled.m_EntranceTicketPrice;
            m_EntranceTicketB.gameObject.SetActive(true);
        }
    }

    // 是否正在采矿中
    private bool m_IsStart = false;

    // DeltaTime = 0.016
    private float m_TimeCount = 0.0f;
    /// <summary>
    /// Interval in seconds between Dig rolls.
    /// </summary>
    private float m_TimeCountMax = 1.0f;

    // 累计采矿时间
    private float m_AccumulativeTime = 0.0f;

    void Awake()
    {
        // Only area 23 is registered, and it is selected at once so the labels and fee button are
        // set before Start.
        m_MineFileds.Add(new MineFiled_23());
        CurrentMineFiled = m_MineFileds[0];
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!m_IsStart)
        {
            return;
        }
        m_TimeCount += Time.deltaTime;
        if (m_TimeCount < m_TimeCountMax)
        {
            return;
        }
        // The count restarts at zero rather than carrying the overshoot, so rolls come slightly
        // more than a second apart.
        m_TimeCount = 0.0f;
        Item item = m_CurrentMineFiled.Dig();
        if (item != null)
        {
            // The ding object is played and destroyed after seven seconds only when it has an
            // AudioSource.
            GameObject ding = Instantiate(Resources.Load<GameObject>("Perfabs/Audio/Ding"));
            if (ding && ding.GetComponent<AudioSource>())
            {
                ding.GetComponent<AudioSource>().Play();
                Destroy(ding, 7.0f);
            }
            Player.Instance.addItem(item.m_Type, 1);
            Player.Instance.save();
        }
        // Counts rolls, so the label reads in seconds only while m_TimeCountMax is 1.
        m_AccumulativeTime++;
        m_TimeL.text = (m_AccumulativeTime).ToString() + "s";
    }

    // 采矿
    public void OnIntoMineFild()
    {
        if (!UtilsGame.CheckSelectShip() || !CheckEntranceTicket())
        {
            return;
        }
        m_SceneSwiter.switchScene(CurrentMineFiled.m_SceneName);
    }
    /// <summary>
    /// Digging needs only the paid fee, not a selected ship, and restarts the counter shown in
    /// m_TimeL.
    /// </summary>
    public void OnStartDig()
    {
        if (!CheckEntranceTicket())
        {
            return;
        }
        m_AccumulativeTime = 0.0f;
        m_IsStart = true;
        m_Tips.SetActive(true);
    }

    public void OnStopDig()
    {
        m_IsStart = false;
        m_Tips.SetActive(false);
    }

    public void OnEntranceTicketClicked()
    {
        if (!UtilsGame.CheckSelectShip())
        {
            return;
        }
        // Paying hides the button, which is what entering and digging check.
        if (Player.Instance.Money < m_CurrentMineFiled.m_EntranceTicketPrice)
        {
            MessageShow.Instance.Messaage("你钱不够~");
            return;
        }
        Player.Instance.Money -= m_CurrentMineFiled.m_EntranceTicketPrice;
        m_EntranceTicketB.gameObject.SetActive(false);
    }

    // The fee is paid once the button is hidden.
    bool CheckEntranceTicket()
    {
        if (m_EntranceTicketB.gameObject.activeSelf)
        {
            MessageShow.Instance.Messaage("请先支付入场费。");
            return false;
        }
        return true;
    }
}
