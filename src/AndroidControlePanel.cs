/*
 * Connects the on-screen touch controls to the Control component. The move and rotation joysticks
 * send their directions here through callbacks. Depending on the camera and operation mode, this
 * panel forwards each direction to free-camera movement, easy movement or normal movement. It also
 * switches which widgets are visible for each operation mode and relays fire, lock, auto-fire and
 * rotation-slider input.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidControlePanel : MonoBehaviour
{
    public OprationWidget m_MoveWidget;
    public OprationWidget m_RotationWidget;
    public GameObject m_LockB;
    public Button m_FireButton;
    public Control m_Controle;
    bool m_AutoFire = false;


    private void Awake()
    {
        // The callbacks are set in Awake so they are in place before the joysticks' Update first
        // runs.
        m_MoveWidget.OnDirectionChangedCallback = ShipMove;
        m_RotationWidget.OnDirectionChangedCallback = ShipRot;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Makes widget visibility match the saved operation mode on the first frame.
        OnOperationModeChanged();
    }

    // Update is called once per frame
    void Update()
    {
        // While auto-fire is on, Fire is called every frame and FireUp is never called.
        if(m_AutoFire)
        {
            Fire();
        }
    }

    public void SetAutoFire(bool autoFire)
    {
        m_AutoFire = autoFire;
    }

    public Control.ShipOprate ShipMove(Vector3 direction, int source)
    {
        // In free-camera mode the ship is not moved. The fixed MOVE_UP result only tells the
        // joystick which arrow to light.
        if (m_Controle.m_IsFreeCamera)
        {
            m_Controle.MoveCamera(direction);
            return Control.ShipOprate.MOVE_UP;
        }
            
        else if (Player.Instance.m_EasyOperation)
            return m_Controle.ShipEasyMove(direction, source);
        else
            return m_Controle.ShipMove(direction, source);
    }

    public Control.ShipOprate ShipRot(Vector3 direction, int source)
    {
         return m_Controle.ShipFoucs(direction, source);
    }


    public void Fire()
    {
        m_Controle.Fire(1);
    }

    public void FireUp()
    {
        m_Controle.FireUp(1);
    }

    public void LockMove()
    {
        m_Controle.m_LockMove = true;
    }

    public void UnLockMove()
    {
        m_Controle.m_LockMove = false;
    }

    public void SwitchOperationMode()
    {
        // Flips the mode stored on Player, then refreshes which widgets are visible.
        Player.Instance.m_EasyOperation = !Player.Instance.m_EasyOperation;
        OnOperationModeChanged();
    }

    private void OnOperationModeChanged()
    {
        // Easy mode hides the rotation joystick and shows the lock button; normal mode does the
        // reverse.
        if(Player.Instance.m_EasyOperation)
        {
            m_RotationWidget.gameObject.SetActive(false);
            m_LockB.SetActive(true);
        }
        else
        {
            m_RotationWidget.gameObject.SetActive(true);
            m_LockB.SetActive(false);
        }
    }

    public void SetFreeCamera(bool isFree)
    {
        m_Controle.SetFreeCamera(isFree);
    }

    public void OnRotChanged(float value)
    {
        float mag = Mathf.Abs(value);
        // Values under 0.01 in size are ignored, so a slider resting at 0 sends no rotation. A
        // positive value turns right and a negative one turns left, each with the size of the
        // value.
        if (mag < 0.01)
            return;
        if (value > 0)
            m_Controle.ShipRotRight(mag, 0);
        else
            m_Controle.ShipRotLeft(mag, 0);
    }
}
