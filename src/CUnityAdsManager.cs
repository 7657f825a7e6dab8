/*
 * Initialises Unity Ads and shows an ad on request; an ad watched to the end lets the game
 * continue through CGameManager.Continue.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class CUnityAdsManager : MonoBehaviour
{
    public CGameManager _gameManager;
    public bool _testMode;
    public string _androidGameId = string.Empty;
    public string _iosGameId = string.Empty;

    void Start()
    {
        // Only the Android game ID is passed to Initialize, and that call is skipped when the
        // platform is unsupported or ads are already initialised.
        string gameId = _androidGameId;

        if(Advertisement.isSupported)
        {
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameId, _testMode);
            }
        }
    }

    // 광고가 준비완료 되었는지 확인
    public bool IsAdsReady()
    {
        // Becomes true only when the SDK is initialised and IsReady reports an ad; otherwise it
        // stays false.
        bool isAdsReady = false;

        if (Advertisement.isInitialized)
        {
            if(Advertisement.IsReady())
            {
                isAdsReady = true;
            }
        }

        return isAdsReady;
    }

    // 버튼 클릭시 광고 보여주기 성공시 온리퀘스트
    public void OnShowAdsButtonClick()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = UnityAdsShowCallback;
        Advertisement.Show(options);
    }

    // 광고 콜백
    public void UnityAdsShowCallback(ShowResult result)
    {
        // Failed and Skipped are ignored; only Finished resumes the game.
        switch (result)
        {
            case ShowResult.Failed:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
                _gameManager.Continue();
                break;
            default:
                break;
        }
    }
}
