/*
 * Global toast service: Messaage either queues a line (append) or at once builds a fading text
 * object on a Canvas, then forwards the text to OnMessageCallback. MessageShow is not a
 * MonoBehaviour, so its Update must be called from elsewhere each frame to drain the queue, one
 * entry at least 0.4 s apart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal struct MessageStruct
{
    public string m_Message;
    public Vector4 m_Color;

    public MessageStruct(string mes, Vector4 color)
    {
        this.m_Message = mes;
        this.m_Color = color;
    }

};
internal class MessageShow
{
    public static MessageShow Instance = new MessageShow();

    // 待显示的信息列表
    public List<MessageStruct> m_ShowMessageList = new List<MessageStruct>();

    /// <summary>
    /// Receives every immediately shown message, even when no Canvas exists; LogsPanel sets and
    /// clears it.
    /// </summary>
    public CallbackString OnMessageCallback;
    private float m_TimeCount = 0.0f;
    public void Update()
    {

        float duration = 0.4f;
        m_TimeCount += Time.deltaTime;
        if (m_ShowMessageList.Count > 0 && m_TimeCount > duration)
        {
            MessageStruct message = m_ShowMessageList[0];
            // Replayed with append left false, so the entry is shown rather than queued again;
            // Remove then takes out the first equal entry, which is index 0.
            this.Messaage(message.m_Message, message.m_Color);
            m_ShowMessageList.Remove(message);
            m_TimeCount = 0.0f;
        }
    }

    public void Messaage(string message)
    {
        this.Messaage(message, Vector4.one);
    }
    public void Messaage(string message, Vector4 color, bool append = false)
    {
        if (append)
        {
            m_ShowMessageList.Add(new MessageStruct(message, color));
            return;
        }
        // If no active Canvas is found, the on-screen text is skipped but the callback below still
        // fires.
        Canvas canvas = Object.FindObjectOfType<Canvas>();
        if (canvas)
        {
            GameObject obj = new GameObject();
            obj.transform.SetParent(canvas.transform);

            RectTransform rect = obj.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(Screen.width, 30);
            rect.localScale = new Vector3(1, 1, 1);

            Text text = obj.AddComponent<Text>();
            text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
            text.alignment = TextAnchor.MiddleCenter;
            text.raycastTarget = false;
            text.color = color;
            // The Message component fades the text out and destroys the object after about two
            // seconds.
            Message msg = obj.AddComponent<Message>();
            msg.Text = message;
        }
        if (OnMessageCallback != null)
        {
            OnMessageCallback(message);
        }
    }
}
