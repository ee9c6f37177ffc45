/*
 * Sets up a skirmish when the level wakes. Awake instantiates three randomly chosen military-rank
 * ships: one for the partner team and two for the enemy team. It places them on their spawn points
 * under the matching Headquarters and labels the two enemies with tags on the UI canvas.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;

public class RandomLevel : Level
{
    public Tag m_3DTagPerfab;
    public GameObject m_BornPartner;
    public GameObject m_BornEnemy1;
    public GameObject m_BornEnemy2;
    public Headquarters m_EnemyTeam;
    public Headquarters m_PartnerTeam;
    protected void Awake()
    {
        GameObject myShip = GameObject.Instantiate(RandomShip());
        GameObject ship1 = GameObject.Instantiate(RandomShip());
        GameObject ship2 = GameObject.Instantiate(RandomShip());

        Canvas canvas = UtilsUnity.GetCanvas();
        // Without a canvas the ships are still created and placed, just without labels.
        if (canvas)
        {
            Tag tag1 = GameObject.Instantiate(m_3DTagPerfab);
            tag1.m_NameL.text = "敌人1";
            tag1.m_BindObj = ship1;
            Tag tag2 = GameObject.Instantiate(m_3DTagPerfab);
            tag2.m_NameL.text = "敌人2";
            tag2.m_BindObj = ship2;
            tag1.transform.SetParent(canvas.transform);
            tag2.transform.SetParent(canvas.transform);
        }
        // 位置设置到出生点
        myShip.transform.position = m_BornPartner.transform.position;
        ship1.transform.position = m_BornEnemy1.transform.position;
        ship2.transform.position = m_BornEnemy2.transform.position;
        myShip.transform.SetParent(m_PartnerTeam.transform);
        ship1.transform.SetParent(m_EnemyTeam.transform);
        ship2.transform.SetParent(m_EnemyTeam.transform);
        ship1.transform.rotation = m_BornEnemy1.transform.rotation;
        ship2.transform.rotation = m_BornEnemy2.transform.rotation;
    }
    public GameObject RandomShip()
    {
        List<GameObject> ships = ShipManager.Instance.GetAllShipList();
        // Draws uniformly until a RANK_MILITARY ship comes up, so the list must hold at least one
        // such ship. The list entry itself is returned, and Awake instantiates it.
        int index = Random.Range(0, ships.Count);
        GameObject obj = ships[index];
        while (obj.GetComponent<Ship>().m_ShipStruct.m_Rank != ShipStruct.ShipRank.RANK_MILITARY)
        {
            index = Random.Range(0, ships.Count);
            obj = ships[index];
        }
        return obj;
    }
}
