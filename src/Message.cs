using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Floating notice that rises and fades out over m_Life seconds, then destroys itself.
/// </summary>
public class Message : MonoBehaviour
{
    private float m_Life = 2f;

    private float m_CurLife = 0.0f;
    public string Text
    {
        set
        {
            this.gameObject.GetComponent<Text>().text = value;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        m_CurLife += Time.deltaTime;
        if (m_CurLife > m_Life)
        {
            this.gameObject.SetActive(false);
            Destroy(this.gameObject);
        }
        else
        {
            //RectTransform对象杂坐标
            Text text = this.gameObject.GetComponent<Text>();
            RectTransform trans = this.gameObject.GetComponent<RectTransform>();
            float alpha = 1 - m_CurLife / m_Life;
            Vector4 color = text.color;
            color.w = alpha;
            text.color = color;
            // Canvas height in canvas units, so movement is independent of screen resolution.
            int canvasHeight = (int)(Screen.height / UtilsUnity.GetCanvasScale());
            // Rises from a quarter to half the canvas height; with a height of 800 it goes from 200 to
            // 400 as alpha falls from 1 to 0.
            float height = canvasHeight / 4 + (1 - alpha) * (canvasHeight / 4);
            trans.localPosition = new Vector3(0, height);
        }
    }
}
