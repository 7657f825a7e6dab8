/*
 * Opens the game's store listing through a market scheme link, which Android hands to the
 * installed store app.
 */
using UnityEngine;

public class RateGame : MonoBehaviour
{
    // 평가 이동
    public void OnRateGameButtonClick()
    {
        Application.OpenURL("market://details?id=com.WeltaNia.SpyBunny");
    }
}
