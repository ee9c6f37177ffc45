/*
 * Ship whose skill fires 20 bullets, pushes the ship backward, plays a sound and then deducts
 * fixed energy and structure costs. It does this only when both costs can be paid and the base
 * skill succeeds. Online, the server spawns each bullet.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class Tank : Ship
{
    public GameObject m_Bullet1Perfab;
    public GameObject m_Bullet2Perfab;
    public GameObject m_Bullet3Perfab;
    private List<GameObject> m_BulletList = new List<GameObject>();

    //-----------音效播放------------
    private string SoundPath = "Perfabs/Audio/Pong";
    //-----------音效播放------------

    //技能消耗
    private float StructExpand = 150;
    private float ElectricExpand = 200;

    // Start is called before the first frame update
    new protected  void Start()
    {
        base.Start();

        // The skill draws a prefab from this list for every bullet, each with equal chance.
        m_BulletList.Add(m_Bullet1Perfab);
        m_BulletList.Add(m_Bullet2Perfab);
        m_BulletList.Add(m_Bullet3Perfab);
    }

    public override bool LaunchSkill()
    {
        // The costs are checked first, so the base skill is not called when either one can't be
        // paid.
        if (m_ShipStruct.Electric < ElectricExpand || m_ShipStruct.StructurePoint < StructExpand)
        {
            MessageShow.Instance.Messaage("能量或结构值不足。");
            return false;
        }

        if (false == base.LaunchSkill())
        {
            return false;
        }

        var angle = 50;
        // The muzzle point is shifted by up to 0.1 units, perpendicular to the ship's up and the z
        // axis.
        Vector3 offset = Vector3.Cross(transform.up, new Vector3(0,0,1)) * Random.Range(0f, 0.1f);
        Vector3 Midfire = this.transform.position + offset;
        for (int i = 0; i < 20; ++i) 
        {
            var bullet = Instantiate(m_BulletList[Random.Range(0, m_BulletList.Count)]);
            if (UtilsGame.IsOnline() && UtilsGame.IsServer(this.gameObject))
            {
                UtilsGame.SpawnInServer(bullet.gameObject);
            }


            // Each bullet points along the ship's up, turned up to 50 degrees about the axis
            // (0,1,1). The integer Random.Range calls exclude their max, giving 5–9, 7–9 and
            // 10–79.
            bullet.GetComponent<Bullet>().InitParameter(Midfire, Quaternion.AngleAxis(Random.Range(0f, angle), new Vector3(0, 1, 1)) * this.transform.up, Random.Range(5, 10), Random.Range(7, 10),
                Random.Range(10, 80), "", Weapon.DamageType.TYPE_KINETIC, this, null);
        }

        AddForce(-transform.up, 1500);
        SoundsPool.get().PlaySound(SoundPath, transform.position, 100, -1f);

        m_ShipStruct.StructurePoint -= StructExpand;
        m_ShipStruct.Electric -= ElectricExpand;

        return true;
    }

    void MirrorProcessed()
    {
    }
}
