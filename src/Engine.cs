/*
 * Every 0.2 to 0.5 seconds, chosen at random, writes FirePower into the start-lifetime multiplier
 * of every particle system on this object and all its descendants. The first write waits for the
 * initial findTargetTime of one second.
 */
using Mirror;
using UnityEngine;
/// <summary>
/// 发动机
/// </summary>
public class Engine : MonoBehaviour
{
    public float FirePower = 1.0f;

    public float currentTime = 0.0f;
    public float findTargetTime = 1.0f;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime < findTargetTime)
        {
            return;
        }
        currentTime = 0;
        // Only the first interval uses the inspector value, and every later wait is drawn again.
        findTargetTime = UnityEngine.Random.Range(0.2f, 0.5f);
        setParticalScale(gameObject);
    }

    void setParticalScale(GameObject obj)
    {
        ParticleSystem particleSystem = obj.GetComponent<ParticleSystem>();
        if (particleSystem != null)
        {
            ParticleSystem.MainModule mainModule = particleSystem.main;
            mainModule.startLifetimeMultiplier = FirePower;
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform child = obj.transform.GetChild(i);
            // Recurses depth first, so nested emitters at any depth get the same multiplier.
            setParticalScale(child.gameObject);
        }
    }
}
