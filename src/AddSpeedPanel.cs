using UnityEngine;

public class AddSpeedPanel : MonoBehaviour
{
    public float m_SpeedScale = 2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Ship ship = UtilsGame.FindShip(collision.gameObject);
    
        if (ship)
        {
            // Pushes along the ship's facing with VelocityMax times m_SpeedScale, which is double
            // by default.
            ship.AddForce(ship.transform.up,ship.m_ShipStruct.VelocityMax*m_SpeedScale);
        }
    }
}
