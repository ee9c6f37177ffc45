/*
 * A single clickable digit cell whose label follows its Number, with settable text and background
 * colours, reporting clicks to whoever set its callback.
 */
using UnityEngine.UI;
using UnityEngine;

public class NumberBox : MonoBehaviour
{
    //供使用者定制的函数
    public CallbackNumberBox CallbackNumberBoxClicked;

    public Text m_NumberL = null;
    public Image m_Background = null;

    private int m_Number = 0;
    public int Number
    {
        get
        {
            return m_Number;
        }
        set
        {
            m_Number = value;
            // Setting the number always refreshes the label.
            m_NumberL.text = m_Number.ToString();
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


    // 设置数字颜色
    public void SetTextColor(Vector4 color)
    {
        m_NumberL.color = color;
    }

    // 设置背景颜色
    public void SetBackColor(Vector4 color)
    {
        m_Background.color = color;
    }

    // 被点击
    public void OnClicked()
    {
        if(CallbackNumberBoxClicked != null)
        {
            CallbackNumberBoxClicked(this);
        }
    }
}
