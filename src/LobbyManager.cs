/*
 * Keeps the lobby's AudioPlayers in step with the music and sound settings in Model_Global. It
 * subscribes in Initialize and drops the subscriptions in Dispose.
 */
using System;
using UniRx;
using UnityEngine;
using Zenject;

public class LobbyManager : IInitializable, IDisposable
{
    [Inject] private readonly Model_Global _Global;

    [Inject(Id = AudioPlayers.Music)] private readonly AudioPlayer _MusicPlayer;
    [Inject(Id = AudioPlayers.Sound)] private readonly AudioPlayer _SoundPlayer;

    private CompositeDisposable disposables = new CompositeDisposable();




    public void Initialize()
    {
        // Each change to the music setting also restarts the track with Play(0), including the
        // first notification that fires on subscribing.
        _Global.rxMusic.Subscribe(v =>
        {
            _MusicPlayer.isMute = !v;
            _MusicPlayer.Play(0);
        })
        .AddTo(disposables);


        _Global.rxSound.Subscribe(v => 
        {
            SetSound(v);
        })
        .AddTo(disposables);


        _MusicPlayer.isMute = !_Global.rxMusic.Value;
        _SoundPlayer.isMute = !_Global.rxSound.Value;
    }






    private void SetSound(bool value)
    {
        _SoundPlayer.isMute = !value;
    }







    public void Dispose()
    {
        disposables.Clear();
    }
}
