/*
 * Unity UI helpers built around the first active tagged canvas. They clamp a screen position so a
 * box stays on screen, read the canvas scale, hide UI through a CanvasGroup, test whether a screen
 * point hits UI and load a sprite from an image file. Every helper that needs the canvas looks it
 * up again on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
class UtilsUnity
{

    // 打印日志
    static public void Log(string log, bool isSystem)
    {
        // Prints only non-system messages; system messages are dropped.
        if (!isSystem)
        {
            Debug.Log(log);
        }
    }

    /// <summary>
    /// Which corner of the box the given position marks; used to keep the box inside the screen.
    /// </summary>
    public enum Align
    {
        ALIGN_LEFT_TOP,
        ALIGN_RIGHT_TOP,
        ALIGN_LEFT_BOTTOM,
        ALIGN_RIGHT_BOTTOM,
        ALIGN_CENTER,
    }

    static public Vector3 GetPositionInScreen(Vector3 position, Vector2 size, Align align = Align.ALIGN_RIGHT_BOTTOM)
    {
        // The point is first shifted 10 pixels left and 10 down.
        Vector3 pos = position + new Vector3(-10.0f, -10.0f);
        float scaleRate = 1.0f;
        var canvas = GetCanvas();
        if (null != canvas)
        {
            scaleRate = canvas.scaleFactor;
        }
        // The size is in canvas units, so it is scaled to pixels. E.g. a box 200 wide at scale 1.5
        // is 300 pixels, so left-top alignment on a 1920-wide screen caps x at 1620.
        size = size * scaleRate;
        switch (align)
        {
            case Align.ALIGN_LEFT_TOP:
                {
                    pos.x = Mathf.Clamp(pos.x, 0, Screen.width - size.x);
                    // Screen y grows upward, so a top-left corner must sit at least the box height
                    // above the bottom edge.
                    pos.y = Mathf.Clamp(pos.y, size.y, Screen.height);
                }
                break;
            case Align.ALIGN_RIGHT_TOP:
                {
                    pos.x = Mathf.Clamp(pos.x, size.x, Screen.width);
                    pos.y = Mathf.Clamp(pos.y, size.y, Screen.height);
                }
                break;
            case Align.ALIGN_LEFT_BOTTOM:
                {
                    pos.x = Mathf.Clamp(pos.x, 0, Screen.width - size.x);
                    pos.y = Mathf.Clamp(pos.y, 0, Screen.height - size.y);
                }
                break;
            case Align.ALIGN_RIGHT_BOTTOM:
                {
                    pos.x = Mathf.Clamp(pos.x, size.x, Screen.width);
                    pos.y = Mathf.Clamp(pos.y, 0, Screen.height - size.y);
                }
                break;
            case Align.ALIGN_CENTER:
                {
                    // Center alignment keeps half the box on each side of the point.
                    pos.x = Mathf.Clamp(pos.x, size.x / 2, Screen.width - size.x / 2.0f);
                    pos.y = Mathf.Clamp(pos.y, size.y / 2, Screen.height - size.y / 2.0f);
                }
                break;
            default:
                break;
        }
        return pos;
    }

    static public Canvas GetCanvas()
    {
        var obs = GameObject.FindGameObjectsWithTag("Canvas");
        foreach (var item in obs)
        {
            // Checks activeSelf only, so a canvas under an inactive parent can still be returned.
            if (item.activeSelf && item.GetComponent<Canvas>())
            {
                return item.GetComponent<Canvas>();
            }
        }
        return null;
    }


    static public float GetCanvasScale()
    {
        // Falls back to 1 when no tagged canvas is active.
        var r = 1.0f;
        var canvas = GetCanvas();
        if (canvas)
        {
            r = canvas.scaleFactor;
        }
        return r;
    }

    static public void SetGUIActive(GameObject gameObject, bool isVisible)
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (!canvasGroup)
        {
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
        // Hides through transparency and by letting clicks pass through, so the object and its
        // scripts stay active.
        canvasGroup.alpha = isVisible ? 1 : 0;
        canvasGroup.blocksRaycasts = isVisible;

    }

    static public bool IsGUIActive(GameObject gameObject)
    {
        CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (!canvasGroup)
        {
            // A CanvasGroup added here has alpha 1, so an object without one counts as visible.
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
        return canvasGroup.alpha > 0.01f;
    }

    static public bool IsOnUI(Vector3 pos)
    {
        var canvas = UtilsUnity.GetCanvas();
        if (canvas == null)
        {
            return false;
        }

        // Only this canvas's raycaster is tested, so UI on other canvases is not detected.
        GraphicRaycaster gr = canvas.GetComponent<GraphicRaycaster>();
        if (gr == null)
        {
            return false;
        }
        //创建一个点击事件
        PointerEventData pData = new PointerEventData(EventSystem.current);
        //将点击位置的屏幕坐标赋值给点击事件
        pData.position = pos;
        pData.delta = Vector2.zero;
        pData.scrollDelta = Vector2.zero;
        //用于保存射线投射结果的集合
        List<RaycastResult> result = new List<RaycastResult>();
        //使用UI图像射线投射
        gr.Raycast(pData, result);
        return (result.Count > 0);
    }

    static public Sprite LoadSpriteByIo(string url, Vector2 piovt, float pixelPerUnit = 1.0f)
    {

        // The whole file is read into memory; a missing path makes FileStream throw.
        FileStream fileStream = new FileStream(url, FileMode.Open, FileAccess.Read);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        int width = 256;
        int height = 256;
        // LoadImage replaces the initial 256x256 size with the decoded image's size, and the
        // sprite then covers the whole texture.
        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bytes);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), piovt, pixelPerUnit);
    }
}
