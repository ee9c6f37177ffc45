using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The player's hand on a ship: keyboard (W/S forward/back, A/D turn, Q/E side moves, J/K/L/U
/// fire groups 1-4, Space skill) and the touch panel's calls. The camera follows the ship unless
/// it is free. Disabled, it reads no keys.
/// </summary>
public class Control : MonoBehaviour
{
    public enum ShipOprate
    {
        NONE,
        MOVE_UP,
        MOVE_DOWN,
        MOVE_LEFT,
        MOVE_RIGHT
    }

    static readonly KeyCode[] FireKeys = { KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.U };

    public UnityEvent<Ship> OnControleShipChanged = new UnityEvent<Ship>();
    public GameObject m_AndroidControlePanel;
    public bool m_IsFreeCamera = false;
    // Easy operation: the stick only turns the ship, it does not move it.
    public bool m_LockMove = false;
    public float m_CameraSpeed = 10f;

    Ship m_Ship;

    /// <summary>
    /// Setting it, even to the same ship, raises OnControleShipChanged. The ship's own pilot stops.
    /// </summary>
    public Ship ControlShp
    {
        get { return m_Ship; }
        set
        {
            m_Ship = value;
            if (m_Ship && m_Ship.GetComponent<Driver>())
            {
                m_Ship.GetComponent<Driver>().m_IsManual = true;
            }
            OnControleShipChanged.Invoke(m_Ship);
        }
    }

    void Update()
    {
        if (!m_Ship)
        {
            return;
        }
        if (Input.GetKey(KeyCode.W))
            m_Ship.moveForward();
        if (Input.GetKey(KeyCode.S))
            m_Ship.moveBack();
        if (Input.GetKey(KeyCode.A))
            m_Ship.rotateLeft(1);
        if (Input.GetKey(KeyCode.D))
            m_Ship.rotateRight(1);
        if (Input.GetKey(KeyCode.Q))
            m_Ship.moveLeft();
        if (Input.GetKey(KeyCode.E))
            m_Ship.moveRight();
        for (int i = 0; i < FireKeys.Length; i++)
        {
            if (Input.GetKey(FireKeys[i]))
            {
                Fire(i + 1);
            }
            else if (Input.GetKeyUp(FireKeys[i]))
            {
                FireUp(i + 1);
            }
        }
        // The ship runs PressSkill each frame while the skill key is held.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            m_Ship.LaunchSkillInClient();
            UseSkill(true);
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            UseSkill(false);
        }
    }

    void UseSkill(bool use)
    {
        if (UtilsGame.IsOnline() && !UtilsGame.IsServer(m_Ship.gameObject))
        {
            m_Ship.CmdSetUseSkill(use);
        }
        else
        {
            m_Ship.UseSkill = use;
        }
    }

    void LateUpdate()
    {
        if (m_IsFreeCamera || !m_Ship || !Camera.main)
        {
            return;
        }
        Vector3 position = m_Ship.transform.position;
        position.z = Camera.main.transform.position.z;
        Camera.main.transform.position = position;
    }

    // The stick's main axis: up and down move forward and back, left and right move sideways.
    public ShipOprate ShipMove(Vector3 direction, int source)
    {
        ShipOprate oprate = GetOprate(direction);
        if (!m_Ship)
        {
            return oprate;
        }
        switch (oprate)
        {
            case ShipOprate.MOVE_UP: m_Ship.moveForward(); break;
            case ShipOprate.MOVE_DOWN: m_Ship.moveBack(); break;
            case ShipOprate.MOVE_LEFT: m_Ship.moveLeft(); break;
            case ShipOprate.MOVE_RIGHT: m_Ship.moveRight(); break;
        }
        return oprate;
    }

    // Easy operation: the ship turns toward the stick and flies forward unless the move is locked.
    public ShipOprate ShipEasyMove(Vector3 direction, int source)
    {
        ShipFoucs(direction, source);
        if (m_Ship && !m_LockMove)
        {
            m_Ship.moveForward();
        }
        return GetOprate(direction);
    }

    public ShipOprate ShipFoucs(Vector3 direction, int source)
    {
        if (m_Ship)
        {
            Driver.TurnTo(m_Ship, direction);
        }
        return GetOprate(direction);
    }

    public void ShipRotRight(float value, int source)
    {
        if (m_Ship)
        {
            m_Ship.rotateRight(value);
        }
    }

    public void ShipRotLeft(float value, int source)
    {
        if (m_Ship)
        {
            m_Ship.rotateLeft(value);
        }
    }

    public void Fire(int group)
    {
        if (m_Ship)
        {
            m_Ship.fireByWeaponGourp(group);
        }
    }

    public void FireUp(int group)
    {
        if (m_Ship)
        {
            m_Ship.FireUp(group);
        }
    }

    public void MoveCamera(Vector3 direction)
    {
        Camera.main.transform.position += direction * (m_CameraSpeed * Time.deltaTime);
    }

    public void SetFreeCamera(bool isFree)
    {
        m_IsFreeCamera = isFree;
    }

    static ShipOprate GetOprate(Vector3 direction)
    {
        if (direction.magnitude < 0.01f)
        {
            return ShipOprate.NONE;
        }
        if (Mathf.Abs(direction.y) >= Mathf.Abs(direction.x))
        {
            return direction.y > 0 ? ShipOprate.MOVE_UP : ShipOprate.MOVE_DOWN;
        }
        return direction.x > 0 ? ShipOprate.MOVE_RIGHT : ShipOprate.MOVE_LEFT;
    }
}
