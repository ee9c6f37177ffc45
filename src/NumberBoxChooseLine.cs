/*
 * Digit picker: creates ten boxes for 0 to 9 and, when one is clicked, copies its digit into the
 * box waiting to be filled and hides itself.
 */
using System.Collections.Generic;
using UnityEngine;


//数字选择器
public class NumberBoxChooseLine : MonoBehaviour
{

    /// <summary>
    /// Box being edited; NumberLine sets it before showing this picker, and it is cleared after
    /// each pick.
    /// </summary>
    public NumberBox m_ChooseBox = null;
    public NumberBox m_NumberBoxPerfab = null;

    private List<NumberBox> m_Numbers = new List<NumberBox>();


    // Start is called before the first frame update
    void Start()
    {
        //创建10个选择框
        for (int i = 0; i < 10; i++)
        {
            // Box i shows digit i, so the child order matches 0 to 9.
            NumberBox numberBox = GameObject.Instantiate(m_NumberBoxPerfab);
            numberBox.Number = i;
            numberBox.CallbackNumberBoxClicked = this.OnNumberBoxClicked;

            numberBox.transform.SetParent(transform);
            numberBox.transform.localScale = new Vector3(1f, 1f, 1f);

            m_Numbers.Add(numberBox);

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //数字被点击时的回调
    public void OnNumberBoxClicked(NumberBox box)
    {
        // With no target the click is ignored and the picker stays open.
        if(m_ChooseBox == null)
        {
            return;
        }
        m_ChooseBox.Number = box.Number;
        // Cleared so a later click cannot change the same box again.
        m_ChooseBox = null;

        gameObject.SetActive(false);
    }
}
