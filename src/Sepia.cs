/*
 * An escape skill: LaunchSkill pushes the ship forward, fires a missile backward from the emit
 * point, and leaves a dark fog cloud there that removes itself after one cycle. The AI uses it
 * only while retreating.
 */
using UnityEngine;

public class Sepia : Ship
{
    public GameObject m_ProjectilePerfab;
    public GameObject m_EmitPoint;
    public ParticleSystem m_DarkFog;

    public float m_DurationTimeMax = 12f;
    // Start is called before the first frame update
    protected void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected new void Update()
    {
        base.Update();
    }

    public override bool LaunchSkill()
    {
        if (base.LaunchSkill() == false)
        {
            return false;
        }
        // A forward push of 800, while the missile travels along -transform.up.
        AddForce(transform.up, 800.0f);
        GameObject obj = GameObject.Instantiate(m_ProjectilePerfab);
        FlyItem flyItem = obj.GetComponent<FlyItem>();

        // Online, the missile is spawned on the network from the server before it is set up.
        if (UtilsGame.IsOnline() && UtilsGame.IsServer(this.gameObject))
        {
            UtilsGame.SpawnInServer(obj);
        }

        if (flyItem)
        {
            // This ship is given as the missile's owner, along with a new MissileStandard01
            // instance.
            flyItem.InitParameter(m_EmitPoint.transform.position, -transform.up, 3, 7f, 180f, "", Weapon.DamageType.TYPE_EXPLOSION, this, new MissileStandard01());
        }

        ParticleSystem darkFog = GameObject.Instantiate(m_DarkFog.gameObject).GetComponent<ParticleSystem>();
        darkFog.transform.position = m_EmitPoint.transform.position;
        darkFog.Play();

        // The fog is removed after main.duration, the length of one emission cycle.
        Destroy(darkFog.gameObject, darkFog.main.duration);

        return true;
    }

    public override void OnChase()
    {
       
    }

    public override void OnFight()
    {
        
    }

    public override void OnRetreat()
    {
        if (SkillIsReady)
        {
            LaunchSkill();
        }
    }


}
