/*
 * Player-wide settings and progress stored in PlayerPrefs. Each reactive property loads from a key
 * with a default and writes every new value back to that key. The first-time flag is a plain field
 * that is saved only through its setter.
 */
using UnityEngine;
using UniRx;
using System;

public class Model_Global
{
    private ReactiveProperty<string> rxPlayerName;
    private ReactiveProperty<int> rxBestScore;
    private bool isFirstTime;





    public ReactiveProperty<string> rxAvatar;
    public ReactiveProperty<int> rxCoins;
    public ReactiveProperty<bool> rxMusic;
    public ReactiveProperty<bool> rxSound;




    public Model_Global()
    {
        //PlayerName
        rxPlayerName = new ReactiveProperty<string>(PlayerPrefs.GetString("playerName", string.Empty));
        // Subscribing fires at once with the current value, so construction writes each loaded
        // value back to its key.
        rxPlayerName.Subscribe(v => PlayerPrefs.SetString("playerName", v));


        // BestScore
        rxBestScore = new ReactiveProperty<int>(PlayerPrefs.GetInt("bestScore", 0));
        rxBestScore.Subscribe(v => PlayerPrefs.SetInt("bestScore", v));


        // 角色头像
        rxAvatar = new ReactiveProperty<string>(PlayerPrefs.GetString("avatar", "bird"));
        rxAvatar.Subscribe(v => PlayerPrefs.SetString("avatar", v));


        //金币
        rxCoins = new ReactiveProperty<int>(PlayerPrefs.GetInt("coins", 0));
        rxCoins.Subscribe(v => PlayerPrefs.SetInt("coins", v));


        //音乐
        rxMusic = new ReactiveProperty<bool>(PlayerPrefs.GetInt("music_on", 1) == 1);
        // Booleans are stored as 1 or 0, and a missing key reads as 1, so music and sound start
        // on.
        rxMusic.Subscribe(v => PlayerPrefs.SetInt("music_on", v ? 1 : 0));


        //音效
        rxSound = new ReactiveProperty<bool>(PlayerPrefs.GetInt("sound_on", 1) == 1);
        rxSound.Subscribe(v => PlayerPrefs.SetInt("sound_on", v ? 1 : 0));


        //是否第一次进入的_Game
        isFirstTime = PlayerPrefs.GetInt("first_time", 1) == 1;
    }





    /// <summary>
    /// Assigning PlayerName or BestScore goes through the reactive property, so the new value is
    /// saved immediately.
    /// </summary>
    public string PlayerName
    {
        get => rxPlayerName.Value;
        set => rxPlayerName.Value = value;
    }


    public int BestScore
    {
        get => rxBestScore.Value;
        set => rxBestScore.Value = value;
    }


    public  bool  IsFirstTime
    {
        get => isFirstTime;
        set 
        {
            isFirstTime = value;
            PlayerPrefs.SetInt("first_time", value ? 1 : 0);
        }
    }
}
