/*
 * The lobby panel. Start wires the rewarded-ad button, avatar image, coin and best-score labels
 * and the name field, then stays alive as a coroutine that polls ad readiness every frame. The
 * avatar and coin subscriptions are collected in disposables and cleared in OnDestroy; the best
 * score is read once and does not refresh.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UniRx;
using UniRx.Triggers;
using Zenject;

public class Panel_Lobby : MonoBehaviour
{
    [Inject] readonly Model_Global _Global;
    [Inject] readonly Model_Sprite _Sprite;
    [Inject] readonly AdManager _AdManager;

    [Header(" [ --- ] Component")]
    public Text text_Coins;
    public Text text_BestScore;
    public Button button_ShowAd;
    public Animator anim_ShowAd;
    public InputField input_Name;
    public Image image_Avatar;

    static Panel_Lobby instance;

    CompositeDisposable disposables = new CompositeDisposable();

    IEnumerator Start()
    {
        button_ShowAd.onClick.AddListener(() =>
        {
            _AdManager.ShowAd(AdCallbackhandler);
        });

        _Global.rxAvatar.Subscribe(v =>
        {
            image_Avatar.sprite = _Sprite.Avatar.GetSprite(v);
        })
        .AddTo(disposables);

        _Global.rxCoins.SubscribeToText(text_Coins)
            .AddTo(disposables);

        // The name field is seeded from the model and written back only when editing ends, not on
        // each keystroke.
        input_Name.text = _Global.PlayerName;
        input_Name.onEndEdit.AddListener(v => _Global.PlayerName = v);

        text_BestScore.text = _Global.BestScore.ToString();


        // Readiness is first checked two frames after Start, since the loop yields again before
        // each check.
        yield return null;
        while (true)
        {
            yield return null;

            button_ShowAd.interactable = Advertisement.IsReady("rewardedVideo");
            // The animator is toggled only when its state differs from readiness, so it is not set
            // again every frame.
            if (button_ShowAd.interactable && !anim_ShowAd.enabled)
            {
                anim_ShowAd.enabled = true;
            }
            else if (!button_ShowAd.interactable && anim_ShowAd.enabled)
            {
                anim_ShowAd.enabled = false;
            }
        }
    }

    private void OnDestroy()
    {
        disposables.Clear();
    }

    private void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(" Rewarding ");
                // Only a finished ad pays: 100 coins are added, and the coin label updates through
                // the rxCoins subscription.
                _Global.rxCoins.Value += 100;
                break;
            case ShowResult.Skipped:
                Debug.Log(" Sorry ");
                break;
            case ShowResult.Failed:
                Debug.Log(" Ad Failed ");
                break;
        }
    }

}
