/*
 * Shows the difficulty select screen. Start locks all three non-tutorial entries and hides their
 * records, then unlocks each entry whose prerequisite flag is set on CUser and fills in its best
 * distance and time. The buttons store the chosen scene name in CSceneData before loading that
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CGameSelectPanel : MonoBehaviour
{
    public CMenuManager _menuManager;

    public GameObject[] _lockImages;

    public Text[] _recordTexts;

    // Use this for initialization
    void Start ()
    {
        // Entry 0 unlocks after the tutorial, entry 1 after the newbie level and entry 2 after the
        // amateur level.
        for(int i=0; i < 3; i++) //except tutorial
        {
            _recordTexts[i].gameObject.SetActive(false);
            _lockImages[i].SetActive(true);
        }
        if(CUser.user.GetTutorialDone())
        {
            _lockImages[0].SetActive(false);
            _recordTexts[0].gameObject.SetActive(true);
            SetTexts(0);
        }

        if (CUser.user.GetNewbieDone())
        {
            _lockImages[1].SetActive(false);
            _recordTexts[1].gameObject.SetActive(true);
            SetTexts(1);
        }

        if (CUser.user.GetAmateurDone())
        {
            _lockImages[2].SetActive(false);
            _recordTexts[2].gameObject.SetActive(true);
            SetTexts(2);
        }
    }

    /// <summary>
    /// A score of 0 prints NONE, and so does a time equal to 9999999. Otherwise a score of 120 and
    /// a time of 63.4 produce "BEST RECORD\n;DISTANCE : 120 M\n;TIME : 63.4 SEC".
    /// </summary>
    public void SetTexts(int index)
    {
        int userScore = CUser.user.GetBestScore(index);
        float userTime = CUser.user.GetBestTime(index);

        string strScore = string.Empty;
        if (userScore == 0)
        {
            strScore = "NONE\n";
        }
        else
        {
            strScore = userScore.ToString() + " M\n";
        }

        string strTime = string.Empty;
        if (userTime == 9999999f)
        {
            strTime = "NONE\n";
        }
        else
        {
            strTime = userTime.ToString("N1") + " SEC";
        }

        _recordTexts[index].text = "BEST RECORD\n" + ";DISTANCE : " + strScore + ";TIME : " + strTime;
    }

    public void OnNewbieButtonClick()
    {
        _menuManager.OnGameStartButtonClick();
        CSceneData.sceneName = "EasyGame";
        SceneManager.LoadScene("EasyGame");
    }

    public void OnAmateurButtonClick()
    {
        _menuManager.OnGameStartButtonClick();
        CSceneData.sceneName = "NormalGame";
        SceneManager.LoadScene("NormalGame");
    }

    public void OnProfessionalButtonClick()
    {
        _menuManager.OnGameStartButtonClick();
        CSceneData.sceneName = "HardGame";
        SceneManager.LoadScene("HardGame");
    }

    /// <summary>
    /// Unlike the other three buttons, this one does not call the menu manager's game-start
    /// handler.
    /// </summary>
    public void OnTutorialButtonClick()
    {
        CSceneData.sceneName = "TutorialGame";
        SceneManager.LoadScene("TutorialGame");
    }

}
