/*
 * A touch joystick made of an outer ring and a draggable inner knob. While the knob is held, each
 * frame takes a touch from the screen half matching the widget's alignment. It measures that
 * touch's offset from the ring, moves the knob along that offset up to a limit, and reports the
 * direction through callbacks. The ShipOprate returned by the direction callback decides which
 * single arrow stays lit. Releasing the knob re-centres it and shows all four arrows.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class OprationWidget : MonoBehaviour
{
    public enum Align
    {
        ALIGN_LEFT = 0,
        ALIGN_RIGHT = 1
    }


    /// <summary>
    /// The unit vector from the ring to the current touch.
    /// </summary>
    public Vector2 Direction;

    public GameObject m_InB;

    public GameObject m_OutB;

    public GameObject m_ArrowUp;
    public GameObject m_ArrowDown;
    public GameObject m_ArrowLeft;
    public GameObject m_ArrowRight;

    /// <summary>
    /// Gets the direction and a source value, and returns the operation whose arrow should stay
    /// lit.
    /// </summary>
    public CallbackOprate OnDirectionChangedCallback;


    public CallbackFloat OnDistanceCallback;

    public CallbackInt OnPressCallback;

    public Callback OnDistanceMaxCallback;

    /// <summary>
    /// Set by the knob's down and up events; touches are only followed while this is true.
    /// </summary>
    bool m_IsDown = false;
    public Align m_Align = Align.ALIGN_LEFT;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // When several touches are on the widget's half, the last one found is used. A touch at
        // exactly half the screen width matches neither side.
        int source = -1;
        for (int i=0;i<Input.touchCount;i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.position.x > Screen.width/2 && m_Align == Align.ALIGN_RIGHT)
                source = i;
            else if (touch.position.x < Screen.width / 2 && m_Align == Align.ALIGN_LEFT)
                source = i;
        }

        if (m_IsDown && source != -1) 
        {
            Touch touch = Input.GetTouch(source);

            Vector2 position = touch.position - new Vector2(m_OutB.transform.position.x, m_OutB.transform.position.y);
            Direction = position.normalized;
            // Half the knob rect's width, used as the drag radius.
            float inBSize = GetInBSize().x / 2;
            float distance = position.magnitude;
            if (OnDistanceCallback != null)
                OnDistanceCallback(distance);

            // Dead zone: with a 200-wide knob the radius is 100, so an offset under about 33.3
            // fires OnPressCallback and returns. In that case the knob does not move and no
            // direction is sent.
            if (position.magnitude < inBSize / 3)
            {
                if (OnPressCallback != null)
                    OnPressCallback(1);
                return;
            }

            // An offset past the radius is clamped to it. For example, 150 becomes 100 along
            // Direction, and OnDistanceMaxCallback fires.
            if (position.magnitude > inBSize)
            {
                position = Direction * inBSize;
                if (OnDistanceMaxCallback != null)
                    OnDistanceMaxCallback();
            }

            m_InB.GetComponent<RectTransform>().localPosition = position;

            if (OnDirectionChangedCallback != null)
            {
                // All arrows are hidden before the callback runs, so at most one is lit
                // afterwards; any other result leaves all four hidden.
                m_ArrowUp.SetActive(false);
                m_ArrowDown.SetActive(false);
                m_ArrowLeft.SetActive(false);
                m_ArrowRight.SetActive(false);
                // The source argument is always 1 here, whichever touch index was used.
                Control.ShipOprate oprate = OnDirectionChangedCallback(Direction, 1);
                switch (oprate)
                {
                    case Control.ShipOprate.MOVE_UP:   m_ArrowUp.SetActive(true); break;
                    case Control.ShipOprate.MOVE_DOWN: m_ArrowDown.SetActive(true); break;
                    case Control.ShipOprate.MOVE_LEFT: m_ArrowLeft.SetActive(true); break;
                    case Control.ShipOprate.MOVE_RIGHT:m_ArrowRight.SetActive(true); break;
                    default:
                        break;
                }
            }
        }
    }


    public void OnInBDown(BaseEventData eventData)
    {
        m_IsDown = true;
    }

    public void OnInBUp(BaseEventData eventData) 
    {
        // Puts the knob back at the ring's centre and lights every arrow for the idle look.
        m_InB.transform.localPosition = new Vector3();
        m_IsDown = false;
        m_ArrowUp.SetActive(true);
        m_ArrowDown.SetActive(true);
        m_ArrowLeft.SetActive(true);
        m_ArrowRight.SetActive(true);
    }

    private Vector2 GetInBSize()
    {
        return m_InB.GetComponent<RectTransform>().rect.size;
    }
}
