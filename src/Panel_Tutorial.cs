/*
 * A paged tutorial shown while the game state is Tutorial. Each Next press advances curPage, and
 * an every-frame stream notices the change and, after one quiet second, swaps pages and re-enables
 * the Next image. Passing the last page sets the state to Prepare, which hides the panel and ends
 * the stream through TakeUntilDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx.Triggers;
using UniRx;
using System;
using Zenject;

public class Panel_Tutorial : MonoBehaviour
{
    [Inject] readonly Model_Game _Game;

    [Header(" [ --- ] Component")]
    public GameObject[] pages;
    public Button button_Next;
    public Image image_Next;

    private int curPage;

    [Inject]
    public void Construct()
    {
        _Game.rxState.Subscribe(v =>
        {
            switch (v)
            {
                case GameState.Tutorial:
                    gameObject.SetActive(true);
                    break;
                case GameState.Prepare:
                    gameObject.SetActive(false);
                    break;
            }
        });

        gameObject.SetActive(false);
    }

    private void Start()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (i == 0)
                pages[i].SetActive(true);
            else
                pages[i].SetActive(false);
        }

        Observable.EveryUpdate()
            .TakeUntilDisable(gameObject)
            .Select(_ => curPage)
            .DistinctUntilChanged()
            .Throttle(TimeSpan.FromSeconds(1))
            .Subscribe(v =>
            {
                image_Next.enabled = true;
                // With three pages, the third press makes curPage 3, which ends the tutorial.
                if (v >= pages.Length)
                {
                    _Game.rxState.Value = GameState.Prepare;
                }
                else if (v > 0)
                {
                    pages[v - 1].SetActive(false);
                    pages[v].SetActive(true);
                }
            })
            .AddTo(this);


        // Next stays off until that first throttled emission, and the button ignores presses while
        // the image is off, so each turn waits out the throttle.
        image_Next.enabled = false;
        button_Next.onClick.AddListener(() =>
        {
            if (image_Next.enabled)
            {
                curPage += 1;
                image_Next.enabled = false;
            }
        });

    }
}
