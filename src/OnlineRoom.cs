/*
 * Room lobby level. Update shows three notices once, on the first frame, and then runs the base
 * level logic. The back button clears this player's ready state over the network before switching
 * to the Main scene.
 */
using UnityEngine;

public class OnlineRoom : Level
{


	protected override void Start ()
	{
		base.Start ();
    }

    bool isShowMessage = false;
    // Update is called once per frame
    protected override void Update()
    {
        if (!isShowMessage)
        {
            MessageShow.Instance.Messaage("联机版本还不是特别稳定，如果你有什么问题可以在Taptap论坛向我反馈。");
            MessageShow.Instance.Messaage("关于舰船的平衡我测试得比较少，有相关吐槽都可以来Taptap论坛哦。");
            MessageShow.Instance.Messaage("或者加QQ群：123456789");
            isShowMessage = true;
        }
        base.Update();
    }

    public void OnBackClicked()
    {
        if (Player.Instance.m_PlayerNetwork)
        {
            Player.Instance.m_PlayerNetwork.CmdChangeReadyState(false);
        }
        GetComponent<SceneSwiter>().switchScene("Main");
    }
}
