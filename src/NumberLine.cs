/*
 * Lottery number entry: Start creates one digit box per position and sets the purchase callback.
 * Clicking a digit box opens the shared picker aimed at that box; OnBuy joins the digits into one
 * number, resets them to zero and passes the number to the callback.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class NumberLine : MonoBehaviour
{
    public List<NumberBox> m_NumberBoxs = new List<NumberBox>();
    /// <summary>
    /// Number of digit positions; with 4, numbers run from 0 to 9999.
    /// </summary>
    public int m_Bits = 4;

    /// <summary>
    /// Assigned in Start, replacing any value set beforehand.
    /// </summary>
    public CallbackInt CallbackBuyNumber = null;
    public NumberBoxChooseLine m_ChooseLine = null;
    public NumberBox m_NumberBoxPerfab = null;

    
    

    // Start is called before the first frame update
    void Start()
    {
        // 彩票机: a number bought joins today's term; LotteryLastTermPanel claims it tomorrow.
        CallbackBuyNumber = number =>
        {
            // Term rollover: a stored term differing from today's seed clears the old numbers
            // before today's is added.
            if (Player.Instance.m_LotteryCurTermNumber != UtilsGame.GetSeedToday())
            {
                Player.Instance.m_LotteryCurTerm.Clear();
                Player.Instance.m_LotteryCurTermNumber = UtilsGame.GetSeedToday();
            }
            Player.Instance.m_LotteryCurTerm.Add(number);
            Player.Instance.save();
        };
        for (int i = 0; i < m_Bits; i++)
        {
            NumberBox numberBox = GameObject.Instantiate(m_NumberBoxPerfab);

            numberBox.transform.SetParent(transform);
            numberBox.transform.localScale = new Vector3(1f, 1f, 1f);
            numberBox.CallbackNumberBoxClicked = this.OnNumberBoxClicked;
            numberBox.SetBackColor(new Vector4(1.0f, 1.0f, 1.0f,1.0f));
            numberBox.SetTextColor(new Vector4(0.2f, 0.6f,0.2f, 1.0f));
            m_NumberBoxs.Add(numberBox);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //数字箱子被按下
    public void OnNumberBoxClicked(NumberBox box)
    {
        
        // The picker writes its choice into this box, then closes.
        m_ChooseLine.m_ChooseBox = box;
        m_ChooseLine.gameObject.SetActive(true);
    }


    public void OnBuy()
    {
        int number = 0;
        for (int i = 0; i < m_Bits; i++)
        {
            // Digits are read most significant first: 1, 2, 3, 4 gives 1000 + 200 + 30 + 4 = 1234.
            number += m_NumberBoxs[i].Number * (int)Mathf.Pow(10, m_Bits - i - 1);

            // Each box resets to 0 once read.
            m_NumberBoxs[i].Number = 0;
        }

        
        if(CallbackBuyNumber != null)
        {
            CallbackBuyNumber(number);
        }
    }
}
