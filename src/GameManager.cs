/*
 * Runs one match as a state machine driven by Model_Game.rxState. Initialize builds the character
 * records, with the player first and then one per pooled enemy, subscribes the state handler and
 * chooses Tutorial or Prepare. Prepare spawns characters, sets audio and the clock, counts down
 * and moves to Start. Start shows the controls, spawns stars, starts a one-second timer and
 * switches to Play. The timer drives scoring until time runs out and sets End, which hides the
 * controls, removes the stars and clears the timer subscription.
 */
using System;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;
using Zenject;

public class GameManager : IInitializable, IDisposable
{
    [Inject] private readonly Model_Global _Global;
    [Inject] private readonly Model_Sprite _Sprite;
    [Inject] private readonly Model_Inventory _Inventory;
    [Inject] private readonly Model_Game _Game;


    [Inject] private readonly Player.Pool _Factory_Player;
    [Inject] private readonly Enemy.Pool _Factory_Enemy;
    [Inject] private readonly Star.Pool _Factory_Star;




    [Inject(Id = AudioPlayers.Music)] private readonly AudioPlayer _MusicPlayer;
    [Inject(Id = AudioPlayers.Sound)] private readonly AudioPlayer _SoundPlayer;


    [Inject] private readonly GameInstaller.Settings _Settings;



    /// <summary>
    /// Holds per-round subscriptions such as the play timer; it is cleared at End and on Dispose.
    /// </summary>
    private CompositeDisposable disposables = new CompositeDisposable();





    public void Initialize()
    {
      

        // An empty stored name falls back to the guest label.
        var playerName = _Global.PlayerName == string.Empty ? "游客" : _Global.PlayerName;
        var avatar = _Global.rxAvatar.Value;
        CharacterData data = new CharacterData(playerName, avatar, CharacterType.Player);
        // Keeps Model_Game.score equal to the player's latest score, which AddCoins reads.
        data.rxScore.Subscribe(v => _Game.score = v);
        // The player record must stay at index 0, because SpawnCharacters spawns index 0 as the
        // player and the rest as enemies.
        _Game.chaDatas.Add(data);


        // Creates one enemy record per pooled enemy, each with a random name and a random avatar
        // from the inventory.
        for (int i = 0; i < _Factory_Enemy.NumTotal; i++)
        {
            playerName = PlayerNameLibrary.names.GetRandomItem();
            avatar = _Inventory.Avatars.GetRandomItem().Name;
            data = new CharacterData(playerName, avatar, CharacterType.Enemy);
            _Game.chaDatas.Add(data);
        }

        ETCInput.SetControlVisible("Left_Joystick", false); 
        ETCInput.SetControlVisible("Right", false);

        _Game.rxState.Subscribe(v =>
        {
            switch (v)
            {
                case GameState.Prepare: OnGamePreparingAsync().WrapErrors(); break;   // 准备
                case GameState.Start: OnGameStarting(); break;  // 开始
                case GameState.Pause: OnGamePausing(); break; //  暂停
                case GameState.Play: OnGamePlaying(); break;  //  进行
                case GameState.End: OnGameEnding(); break;  //  结束
            }
        });

        
        // Tutorial has no case in the switch above, so on a first run nothing here advances the
        // state further.
        _Game.rxState.Value = _Global.IsFirstTime ? GameState.Tutorial : GameState.Prepare;
    }





    public void Dispose()
    {
        disposables.Clear();
    }





    private async Task OnGamePreparingAsync()
    {
        await new WaitForSeconds(0.5f);  // 场景音乐，包括角色的创建等等

        SpawnCharacters();

        _MusicPlayer.isMute = !_Global.rxMusic.Value;
        _SoundPlayer.isMute = !_Global.rxSound.Value;
        _MusicPlayer.Play(0);

        _Game.rxTime.Value = _Settings.time;


        // The pre-decrement shows 3, 2 and 1, one second apart, then the text is cleared and the
        // state moves to Start.
        var countDown = 4;
        while (--countDown > 0 && _Game != null)  // 游戏数字开始放大
        {
            _Game.rxCountDown.Value = countDown.ToString();
            await new WaitForSeconds(1);
        }

        _Game.rxCountDown.Value = string.Empty;
        _Game.rxState.Value = GameState.Start;
    }


    private void OnGameStarting()
    {
        ETCInput.SetControlVisible("Left_Joystick", true);
        ETCInput.SetControlVisible("Right", true);

        _Factory_Star.SpawnAllStars();


        // Observable读取Unity中的事件，将之转化为一种可流动的数据
        var playTicks = Observable.Where(
            Observable.Interval(TimeSpan.FromSeconds(1)),
            _ => _Game.rxState.Value == GameState.Play);



        // Ticks are filtered to the Play state, so in any other state the clock stops while the
        // interval keeps running.
        playTicks.Subscribe(_ =>
        {
            // Worked example with time 180: ticks at 179 to 151 add a star. Ticks at 150 to 121
            // give a random enemy 2 points, and ticks at 120 to 1 give 5 points. An enemy in water
            // spawns a star instead of scoring. Reaching 0 ends the round.
            _Game.rxTime.Value--;

            if (_Game.rxTime.Value <= 0)  // 时间结束
            {
                _Game.rxState.Value = GameState.End;
            }
            else if (_Game.rxTime.Value > _Settings.time - 30)
            {
                _Factory_Star.SpawnStars(1);
            }
            else if (_Game.rxTime.Value > 120)  // 敌人得分
            {
                var enemy = _Factory_Enemy.enemys.GetRandomItem();

                if (enemy.isInWater)
                {
                    _Factory_Star.SpawnStars(1);
                }
                else
                {
                    enemy._Data.rxScore.Value += 2;
                }
            }
            else
            {
                var enemy = _Factory_Enemy.enemys.GetRandomItem();

                if (enemy.isInWater)
                {
                    _Factory_Star.SpawnStars(1);
                }
                else
                {
                    enemy._Data.rxScore.Value += 5;
                }
            }
        })
        .AddTo(disposables);



        _Game.rxState.Value = GameState.Play;  // 游戏开始
    }


    private void OnGamePausing()
    {

    }


    private void OnGamePlaying()
    {

    }






    private void OnGameEnding()  // 结束游戏
    {

        _Global.IsFirstTime = false;
        ETCInput.SetControlVisible("Left_Joystick", false);
        ETCInput.SetControlVisible("Right", false);

        _Factory_Star.DeSpawnAllStars();



        disposables.Clear();   // 取消该游戏过程中的所有订阅
    }





    private void SpawnCharacters()  // 创造角色模型
    {
        var player = _Factory_Player.Spawn(_Game.chaDatas[0]);



        // The camera rig is optional; without a FollowTarget above the main camera, the player is
        // simply not followed.
        var followTarget = Camera.main.GetComponentInParent<FollowTarget>();
        if (followTarget != null)
        {
            followTarget.SetTarget(player.transform);
        }


        for (int i = 1; i < _Game.chaDatas.Count; i++)
        {
            _Factory_Enemy.Spawn(_Game.chaDatas[i]);
        }
    }


    public void Resurrect()  // 复活角色
    {
        // Needs at least 100 coins, otherwise nothing happens. Setting Start runs OnGameStarting
        // again, which spawns all stars and starts a new timer.
        if (_Global.rxCoins.Value >= 100)
        {
            _Global.rxCoins.Value -= 100;

            _Factory_Player.player.Rebirth();
            _Game.rxState.Value = GameState.Start;
        }
    }


    public void AddCoins()  // 按本局分数获得金币
    {
        // Uses integer division: a score of 57 gives 5 coins, and any score under 10 gives none.
        _Global.rxCoins.Value += _Game.score / 10;
    }
}
