/*
 * One row of last term's bought lottery numbers: it shows the number as four digits, counts how
 * many digit positions match the winning number, and labels the prize tier. Claiming passes the
 * hit count and the number to the owner's callback and hides the claim button.
 */
using UnityEngine.UI;
using UnityEngine;



public class LastTermNumberItem : MonoBehaviour
{
    public Text m_NumberL = null;
    public Text m_PrizeL = null;
    public Button m_RecivePrizeB = null;

    /// <summary>
    /// Count of matching positions, 0 to 4 for four-digit numbers; it selects the tier.
    /// </summary>
    private int m_HitNumber = 0;
    private int m_SelfNumber = 0;

    /// <summary>
    /// Set by the owning panel before Init; receives the hit count and this row's number.
    /// </summary>
    public CallbackIntInt CallbackOnRecivePrize;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 初始化数据
    public void Init(int selfNumber,int prizeNumber)
    {
        m_SelfNumber = selfNumber;

        // 7 is shown as 0007.
        m_NumberL.text = selfNumber.ToString().PadLeft(4,'0');

        CheckPrize(selfNumber, prizeNumber);
    }

    public void CheckPrize(int selfNumber, int prizeNumber)
    {
        // Reset so a repeated check starts from zero.
        m_HitNumber = 0;
        // 对比
        string selfnumberSting = selfNumber.ToString().PadLeft(4, '0');
        string prizenumberSting = prizeNumber.ToString().PadLeft(4, '0');

        // Compares digit by digit at the same position, stopping at the shorter string. Self 1234
        // against winning 1294 matches positions 0, 1 and 3 for three hits, the second tier.
        for (int i = 0; i < selfnumberSting.Length && i < prizenumberSting.Length; i++)
        {
            if (selfnumberSting[i] == prizenumberSting[i])
            {
                m_HitNumber++;
            }
        }

        if (m_HitNumber > 0)
        {
            // Any hit shows the claim button.
            m_RecivePrizeB.gameObject.SetActive(true);
        }

        switch (m_HitNumber)
        {
            case 4:
                m_PrizeL.text = "一等奖";
                m_PrizeL.color = new Vector4(1.0f, 0.0f, 1.0f, 1.0f);
                break;
            case 3:
                m_PrizeL.text = "二等奖";
                m_PrizeL.color = new Vector4(0.0f, 0.0f, 1.0f, 1.0f);
                break;
            case 2:
                m_PrizeL.text = "三等奖";
                m_PrizeL.color = new Vector4(0.2f, 0.6f, 0.2f, 1.0f);
                break;
            case 1:
                m_PrizeL.text = "四等奖";
                m_PrizeL.color = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);
                break;
            default:
                m_PrizeL.text = "谢谢惠顾";
                break;
        }
    }

    public void OnRecivePrize()
    {
        if(CallbackOnRecivePrize != null)
        {
            CallbackOnRecivePrize(m_HitNumber, m_SelfNumber);
        }

        // Hiding the button after the callback allows one claim per row.
        m_RecivePrizeB.gameObject.SetActive(false);
    }
}
