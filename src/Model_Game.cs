using System;
using System.Collections.Generic;
using UniRx;

/// <summary>
/// The order is Prepare, Start, Pause, Play, End; the default value of rxState is Prepare.
/// </summary>
public enum GameState { Prepare, Start, Pause, Play, End };


public class Model_Game : IDisposable
{
    public int score;

    public ReactiveProperty<int> rxTime = new ReactiveProperty<int>();
    public ReactiveProperty<string> rxCountDown = new ReactiveProperty<string>();
    public ReactiveProperty<GameState> rxState = new ReactiveProperty<GameState>();


    public List<CharacterData> chaDatas = new List<CharacterData>();


    private CompositeDisposable disposables = new CompositeDisposable();





    public Model_Game()
    {
        // Owning the properties here means Dispose ends all their subscriptions.
        rxTime.AddTo(disposables);
        rxCountDown.AddTo(disposables);
        rxState.AddTo(disposables);
    }






    public void Dispose()
    {
        // Disposes each character's data as well, since the model holds the only list of them.
        foreach (var cha in chaDatas)
        {
            cha.Dispose();
        }

        disposables.Clear();
    }
}
