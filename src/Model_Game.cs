/*
 * Per-match data shared through Zenject: score, clock, countdown text, game state and the list of
 * character records. Dispose releases each record and the three reactive properties.
 */
using System;
using System.Collections.Generic;
using UniRx;

public class Model_Game : IDisposable
{
    public int score;

    public ReactiveProperty<int> rxTime = new ReactiveProperty<int>();
    public ReactiveProperty<string> rxCountDown = new ReactiveProperty<string>();
    public ReactiveProperty<GameState> rxState = new ReactiveProperty<GameState>();


    /// <summary>
    /// Index 0 is the player and the rest are enemies.
    /// </summary>
    public List<CharacterData> chaDatas = new List<CharacterData>();


    private CompositeDisposable disposables = new CompositeDisposable();





    public Model_Game()
    {
        rxTime.AddTo(disposables);
        rxCountDown.AddTo(disposables);
        rxState.AddTo(disposables);
    }






    public void Dispose()
    {
        foreach (var cha in chaDatas)
        {
            cha.Dispose();
        }

        disposables.Clear();
    }
}
