/*
 * Screen for the previous lottery term: Start rebuilds the winning number from the day seed and
 * creates one row per number the player bought last term. A row's claim calls OnRecivePrize, which
 * pays by hit count, plays sounds by tier, removes that number from the player's record and saves.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class LotteryLastTermPanel : MonoBehaviour
{
    public Text m_TitleL = null;
    public Text m_HitNumberL = null;
    public GameObject m_LastTermBoughtNumberList = null;
    public LastTermNumberItem m_LastTermItemPerfab = null;

    /// <summary>
    /// Rows created in Start are not added here.
    /// </summary>
    public List<LastTermNumberItem> m_LastTermItems = new List<LastTermNumberItem>();

    /// <summary>
    /// Tier sounds; each prize plays one or two of them together.
    /// </summary>
    public AudioSource m_PrizeSound1;
    public AudioSource m_PrizeSound2;
    public AudioSource m_PrizeSound3;
    public AudioSource m_PrizeSound4;
    // Start is called before the first frame update
    void Start()
    {
        // 今天是第几期
        int day = UtilsGame.GetSeedToday() - 1;
        // The previous term's number is the day seed minus one.
        m_TitleL.text = "第 " + day + " 期地联福利彩票";

        //### 重建中奖号码，使用的随机数规则要和彩票机一致
        int prizeNumber = (int)((UtilsMath.rand(day, 123456) + 1) * 0.5f * 10000);
        m_HitNumberL.text = prizeNumber.ToString().PadLeft(4, '0');


        // 创建这个玩家的期购号码
        for (int i = 0; i < Player.Instance.m_LotteryLastTerm.Count; i++)
        {
            LastTermNumberItem item = Instantiate(m_LastTermItemPerfab);
            // Parent the row to the list container, then reset scale to 1.
            item.transform.SetParent(m_LastTermBoughtNumberList.transform);
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            // The callback is set before Init.
            item.CallbackOnRecivePrize = this.OnRecivePrize;
            item.Init(Player.Instance.m_LotteryLastTerm[i], prizeNumber);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnRecivePrize(int hitNumber, int selfNumber)
    {
        int prize = 0;
        // Payouts: 4 hits 500000, 3 hits 40000, 2 hits 3000, 1 hit 200, otherwise nothing.
        switch (hitNumber)
        {
            case 4:
                prize = 500000;
                m_PrizeSound2.Play();
                m_PrizeSound4.Play();
                break;
            case 3:
                prize = 40000;
                m_PrizeSound2.Play();
                m_PrizeSound3.Play();
                break;
            case 2:
                prize = 3000;
                m_PrizeSound1.Play();
                m_PrizeSound2.Play();
                break;
            case 1:
                prize = 200;
                m_PrizeSound1.Play();
                break;
            default:
                break;
        }

        Player.Instance.Money += prize;
        // 移除这条购买记录
        Player.Instance.m_LotteryLastTerm.Remove(selfNumber);

        // Saving right after paying keeps the money and the removed record in step.
        Player.Instance.save();
        MessageShow.Instance.Messaage("你得到了 " + prize + " 块钱的奖金！！！");
    }
}
