/*
 * Main menu handlers: random fight loads the RandomFight scene only after
 * UtilsGame.CheckSelectShip passes, quitting saves player and commander data first, and two
 * handlers toggle the on-screen control overlay.
 */
using UnityEngine;
using Mirror;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    public GameObject m_RandomFightB;
    public GameObject m_BattleB;
    public GameObject m_ChallengeSevenBaB;
    public GameObject m_ChallengeOtherPlayerB;
    public GameObject m_AndroidControle;
    public Button m_BackOnlineRoomB;

    public SceneSwiter m_Swticher;
    // Start is called before the first frame update
    void Start()
    {
        // The return-to-room button is visible only while online.
        m_BackOnlineRoomB.gameObject.SetActive(UtilsGame.IsOnline());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnRandomFightClicked()
    {
        if (!UtilsGame.CheckSelectShip())
        {
            return;
        }
        m_Swticher.switchScene("RandomFight");
    }

    public void OnChangedFightClicked()
    {
        if (!UtilsGame.CheckSelectShip())
        {
            return;
        }
    }

    public void OnQuitClicked()
    {
        Player.Instance.save();
        Commander.Instance.save();
        // Both saves run before Application.Quit; the argument is the exit code.
        Application.Quit(1);
    }

    public void OpenControle()
    {
        m_AndroidControle.SetActive(true);
    }
    public void CloseControle()
    {
        m_AndroidControle.SetActive(false);
    }
}
