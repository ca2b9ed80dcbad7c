/*
 * Binds the countdown and time reactive values to two Text labels, which show each new value as a
 * string.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;

public class Panel_GameInfo : MonoBehaviour {

    [Inject] readonly Model_Game _Game;

    public Text text_CountDown;
    public Text text_Time;

    private void Start()
    {
        _Game.rxCountDown.SubscribeToText(text_CountDown);
        _Game.rxTime.SubscribeToText(text_Time);
    }
}
