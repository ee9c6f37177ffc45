using UnityEngine;

/// <summary>
/// The skill does nothing beyond the base LaunchSkill. Computer control uses it only while
/// retreating.
/// </summary>
public class Guardian : Ship
{
    // Start is called before the first frame update
    protected void Start()
    {

        base.Start();
    }

    // Update is called once per frame
    protected void Update()
    {
        base.Update();
    }
    public override bool LaunchSkill()
    {
        if (!base.LaunchSkill())
        {
            return false;
        }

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
