/*
 * Relays the 2D physics messages Unity sends to this object's trigger and collision handlers on to
 * assignable delegate fields, so other code can react to contacts without writing its own
 * MonoBehaviour.
 */
using UnityEngine;

public class CollsionCallback : MonoBehaviour
{
    public CallbackCollision2D OnCollision2DEnterCallback;
    public CallbackCollider2D OnTrigger2DEnterCallback;
    public CallbackCollider2D OnTrigger2DExitCallback;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each handler checks its delegate for null first, so a field left unassigned makes that event
    /// do nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (OnTrigger2DEnterCallback != null)
        {
            OnTrigger2DEnterCallback(collision);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (OnTrigger2DExitCallback != null)
        {
            OnTrigger2DExitCallback(collision);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(OnCollision2DEnterCallback != null)
        {
            OnCollision2DEnterCallback(collision);
        }
    }
}
