/*
 * An end-of-match result panel driven by the game state stream. Injection subscribes to rxState: a
 * Start state hides the panel, and an End state writes the score, raises the best score if it was
 * beaten and opens the popup. OnEnable then fills the avatar, best-score mark, coin totals and
 * resurrect lock from current model values, and the buttons pass resurrect and quit to
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UniRx;
using System;

public class Panel_Settle : MonoBehaviour
{
    [Inject] readonly Model_Global _Global;
    [Inject] readonly Model_Sprite _Sprite;
    [Inject] readonly Model_Game _Game;
    [Inject] readonly GameManager _GameManager;

    [Header(" [ --- ] Component")]
    public Popup popup;
    public Text text_Score;
    public Text text_Coins;
    public Text text_CoinsPlus;
    public Image image_Avatar;
    public Image imange_ResurrectLock;
    public Button button_Share;
    public Button button_Quit;
    public AnimatedButton button_Resurrect;
    public GameObject obj_BestScore;

    [Inject]
    public void Construct()
    {
        _Game.rxState.Subscribe(v =>
        {
            switch (v)
            {
                case GameState.Start:
                    gameObject.SetActive(false);
                    break;
                case GameState.End:
                    text_Score.text = _Game.score.ToString();
                    // The best score is updated before popup.Open, so the comparison in OnEnable
                    // can show the best-score mark on a tie.
                    if (_Game.score > _Global.BestScore)
                        _Global.BestScore = _Game.score;

                    popup.Open();
                    break;
            }
        });

        // The panel stays hidden after injection until an End state opens it.
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        image_Avatar.sprite = _Sprite.Avatar.GetSprite(_Global.rxAvatar.Value);
        // OnEnable runs on every opening, so the mark follows each match's result.
        obj_BestScore.SetActive(_Game.score >= _Global.BestScore);
        text_Coins.text = _Global.rxCoins.Value.ToString();
        // This is integer division: a score of 57 shows "+5".
        text_CoinsPlus.text = "+" + (_Game.score / 10).ToString();

        // Resurrect needs at least 100 coins and an rxTime of at least 10; with 150 coins and
        // rxTime 8 it stays locked.
        if (_Global.rxCoins.Value < 100 || _Game.rxTime.Value < 10)
        {
            imange_ResurrectLock.gameObject.SetActive(true);
            button_Resurrect.interactable = false;
        }
        else
        {
            imange_ResurrectLock.gameObject.SetActive(false);
            button_Resurrect.interactable = true;
        }
    }

    public void OnClickResurrect()
    {
        _GameManager.Resurrect();
    }

    public void OnClickQuit()
    {
        _GameManager.AddCoins();
    }
}
