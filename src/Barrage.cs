/*
 * A drifting on-screen message ("bullet comment") that picks a random line from a fixed list when
 * it starts and slides left until it is off screen. Start sets the text, a random colour, a random
 * vertical spot at the right edge and a random speed; Update then moves the object each frame and
 * destroys it once it passes the left limit.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;

public class Barrage : MonoBehaviour
{
    /// <summary>
    /// Label that shows the chosen message and takes the random colour.
    /// </summary>
    public Text m_Text = null;
    /// <summary>
    /// Pool of candidate messages, filled in Start and read only once to choose the text.
    /// </summary>
    private List<string> m_BarrageList = new List<string>();

    /// <summary>
    /// Stops movement after the object is queued for destruction.
    /// </summary>
    private bool IsUpdate = true;
    /// <summary>
    /// Horizontal speed in units per second, overwritten in Start with a random value.
    /// </summary>
    private float m_Velocity = 100;

    // Start is called before the first frame update
    void Start()
    {
        m_BarrageList.Add("红红火火恍恍惚惚！");
        m_BarrageList.Add("死神牛逼！");
        m_BarrageList.Add("第二天商店会刷新！");
        m_BarrageList.Add("刷不到丘比特");
        m_BarrageList.Add("商店的武器一下子就买光了");
        m_BarrageList.Add("大家千万别买危软和锁泥，亏爆了！");
        m_BarrageList.Add("哈！");
        m_BarrageList.Add("买盲盒亏了100万，我该怎么办，在线等，挺急的，人在天台！");
        m_BarrageList.Add("作者暗改爆率，我刷了20只巨熊都没有掉绿炮！");
        m_BarrageList.Add("游戏日常");
        m_BarrageList.Add("C级实战过不去啊！");
        m_BarrageList.Add("用高能水晶炮打巨熊老爽了！");
        m_BarrageList.Add("千万别买4200那个什么水晶船，又贵又垃圾，还没有武器槽！");
        m_BarrageList.Add("长按出售按钮可以快速出售！");
        m_BarrageList.Add("这音效可真是笑死人！");
        m_BarrageList.Add("这音效是作者自己配的吗？太搞笑了！");
        m_BarrageList.Add("好难啊！");
        m_BarrageList.Add("大家别买盲盒，亏死了！");
        m_BarrageList.Add("我抽到A级引擎有什么用？");
        m_BarrageList.Add("用初号机打巨熊。");
        m_BarrageList.Add("Ohhhhhhhhhhhhhhhhhhhhhhhhhhhhhhh");
        m_BarrageList.Add("Ohhhhhhhhhhhhhhhhhhhhhhhh");
        m_BarrageList.Add("Ohhhhhhhhhhhhh");

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count - 1.
        m_Text.text = m_BarrageList[UnityEngine.Random.Range(0, m_BarrageList.Count)];

        // Starts at the right screen edge; the int Range call gives a whole-number height between
        // 0 and minus half the screen height, so the message appears in the lower half of its
        // parent.
        transform.localPosition = new Vector3(Screen.width, UnityEngine.Random.Range(0, Screen.height / 2 * -1), 0);
        // Int overload: speed is a whole number from 100 to 299.
        m_Velocity = UnityEngine.Random.Range(100, 300);

        // Alpha stays at 1 so only the hue varies; the Vector4 converts to a Color.
        m_Text.color = new Vector4(UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), UnityEngine.Random.Range(0.0f, 1.0f), 1);
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the flag is cleared, no further movement is applied.
        if(IsUpdate == false)
        {
            return;
        }

        if (transform.position.x < -1000)
        {
            // Destroy takes effect at the end of the frame, so the move below still runs once this
            // frame.
            Destroy(gameObject);
            IsUpdate = false;
        }

        Vector3 pos = transform.position;
        // Frame-rate independent: at speed 200 and a 0.02 s frame the message moves 4 units left.
        pos.x -= Time.deltaTime * m_Velocity;
        transform.position = pos;


    }
}
