using UnityEngine;

public class No23 : MineFiledLevel
{


    public No23()
    {
        // Runs after the Level constructor, replacing its mine field.
        m_MineFiled = new MineFiled_23();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    public override void OnStart()
    {

    }

    public override void OnSucceed()
    {
        base.OnSucceed();
    }

    protected override void OnLose()
    {
        base.OnLose();
    
    }
}
