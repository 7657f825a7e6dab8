/*
 * Holds the fail and game-over views, both hidden in Awake. ShowDamnit saves the static pastIdx as
 * the score and shows it beside the best score; ShowGameover swaps to the game-over view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGameoverPanel : MonoBehaviour
{
    public GameObject _gameover;
    public GameObject _damnit;

    public Text _distanceText;
    public Text _bestDisText;

    void Awake()
    {
        _gameover.SetActive(false);
        _damnit.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
    }

    public void ShowDamnit()
    {
        CUser.user.SetScore(CGameManager.pastIdx);
        _distanceText.text = CGameManager.pastIdx.ToString();
        _bestDisText.text = CUser.user.GetBestScore().ToString();
        _damnit.SetActive(true);
    }

    public void ShowGameover()
    {
        _damnit.SetActive(false);
        _gameover.SetActive(true);
    }
}
