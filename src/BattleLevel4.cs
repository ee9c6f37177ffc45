/*
 * Survival battle: a timer counts up each Update, and the level is won when it reaches
 * m_TimeCountMax but lost if the protected ship is destroyed first.
 */
using UnityEngine;

/// <summary>
/// 船舶保卫战
/// </summary>
public class BattleLevel4 : BattleLevel
{
    public float m_TimeCountMax = 120;
    public Ship ProtectShip;

    public UnityEngine.UI.Text m_TimeCountL;
    float m_TimeCount = 0;
    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        m_TimeCount += Time.deltaTime;

        // Shows elapsed time with two decimals against the limit, for example 12.34/120 followed
        // by the seconds unit.
        m_TimeCountL.text =m_TimeCount.ToString("F2")+ "/" + m_TimeCountMax + "秒";

        if (m_TimeCount >= m_TimeCountMax)
        {
            OnSucceed();

        }
    }

    protected override void CheckComplete()
    {
        base.CheckComplete();

      
            if (ProtectShip == null)
            {
                OnLose();
            }
        


    }

    public override void OnSucceed()
    {
        base.OnSucceed();
   

    }
}
