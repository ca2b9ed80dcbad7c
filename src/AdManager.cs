/*
 * Wraps Unity Ads: the constructor starts the Advertisement service with the stored game ID and
 * test mode off. ShowAd plays the "rewardedVideo" placement and passes the caller's callback
 * through ShowOptions, so the caller gets the ShowResult.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager
{
    private string gameID = "YOUR_GAME_ID";


    /// <summary>
    /// 初始化广告api
    /// </summary>
    public AdManager() => Advertisement.Initialize(gameID, false);


    /// <summary>
    /// 显示广告
    /// </summary>
    /// <param name="resultCallback"></param>
    public void ShowAd(System.Action<ShowResult> resultCallback)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = resultCallback;

        // When the placement is not ready nothing is shown and the callback is never invoked.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }


    private IEnumerator WaitForAd()
    {
        Time.timeScale = 0;

        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = 1;
    }
}
