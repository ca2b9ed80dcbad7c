/*
 * Drives the lobby scene and checks the profile read from PlayerPrefs, the music and sound
 * settings, name entry, the rewarded-ad button and the avatar shop. Tests set prefs, open the
 * lobby, click buttons or type into fields, and then check both the UI and the saved prefs.
 * Several tests reopen the lobby to show that a value persists. DemoTests wake two small demo
 * scenes directly and check only the host log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : SceneTest
{
    const string P = "Canvas/Panel_Lobby/", S = "Canvas/Panel_Settings/", Shop = "Canvas/Panel_Shop/";

    static void Lobby()
    {
        Scenes.Lobby().Run();
        // Letting 0.1 s pass gives start-up code time to fill the lobby panels before anything is
        // read.
        Host.Run(0.1f);
    }

    static void Open(string button)
    {
        Click(P + button);
        // One frame lets the opened panel show up before it is looked up.
        Host.Frame();
    }

    static void Type(string path, string text)
    {
        var field = Get<InputField>(path);
        // Assigning InputField.text raises no event, so Type invokes onEndEdit itself, as
        // finishing an edit would.
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    /// <summary>
    /// Instantiated sprites can carry a "(Clone)" suffix, which is removed so names compare with
    /// the avatar names.
    /// </summary>
    static string Name(Image image) => image.sprite.name.Replace("(Clone)", "");
    static string Sprite(string path) => Name(Get<Image>(path));
    static AudioSource Music => Get<AudioSource>("MusicPlayer");
    static bool SoundMuted => Get<AudioPlayer>("SoundPlayer").isMute;

    [Fact]
    public void ProfileShowsAndPersists()
    {
        Lobby();
        // A fresh profile shows 0 coins, a best score of 0, an empty name and the bird avatar.
        Assert.Equal(new[] { "0", "0", "", "bird" }, new[] { Text(P + "text_Coins"), Text(P + "text_BestScore"), Get<InputField>(P + "input_Name").text, Sprite(P + "image_Avatar") });
        PlayerPrefs.SetInt("coins", 250);
        PlayerPrefs.SetInt("bestScore", 42);
        PlayerPrefs.SetString("playerName", "Ann");
        PlayerPrefs.SetString("avatar", "bee");
        Lobby();
        // Opening the lobby a second time checks that starting again does not change the saved
        // values.
        Lobby();
        Assert.Equal(new[] { "250", "42", "Ann", "bee" }, new[] { Text(P + "text_Coins"), Text(P + "text_BestScore"), Get<InputField>(P + "input_Name").text, Sprite(P + "image_Avatar") });
    }

    [Fact]
    public void LobbyMusicFollowsSettings()
    {
        Lobby();
        Assert.True(Music.isPlaying);
        Assert.Equal("lobby", Music.clip.name);
        Assert.False(SoundMuted);
        PlayerPrefs.SetInt("music_on", 0);
        PlayerPrefs.SetInt("sound_on", 0);
        Lobby();
        Assert.False(Music.isPlaying);
        Assert.True(SoundMuted);
    }

    [Fact]
    public void NameEntrySavesName()
    {
        Lobby();
        // The settings panel is absent until its button is clicked.
        Assert.Null(GameObject.Find("Canvas/Panel_Settings"));
        Type(P + "input_Name", "Ann");
        Assert.Equal("Ann", PlayerPrefs.GetString("playerName"));
        Open("Button_Settings");
        // A name entered in settings is saved too, as the reopened lobby shows "Bob".
        Type(S + "input_Name", "Bob");
        Lobby();
        Assert.Equal("Bob", Get<InputField>(P + "input_Name").text);
    }

    [Fact]
    public void AudioButtonsToggleSettings()
    {
        Lobby();
        Open("Button_Settings");
        Click(S + "Button_Music");
        // Each click flips the pref between 1 and 0, swaps the sprite and starts or stops the
        // music. The sound button mutes the SoundPlayer instead.
        Assert.Equal((0, "music_off", false), (PlayerPrefs.GetInt("music_on"), Sprite(S + "Button_Music"), Music.isPlaying));
        Click(S + "Button_Music");
        Assert.Equal((1, "music_on", true), (PlayerPrefs.GetInt("music_on"), Sprite(S + "Button_Music"), Music.isPlaying));
        Click(S + "Button_Sound");
        Assert.Equal((0, "sound_off", true), (PlayerPrefs.GetInt("sound_on"), Sprite(S + "Button_Sound"), SoundMuted));
        // Music is turned off again here, so the reopened settings show both saved off states.
        Click(S + "Button_Music");
        Lobby();
        Open("Button_Settings");
        Assert.Equal(("music_off", "sound_off"), (Sprite(S + "Button_Music"), Sprite(S + "Button_Sound")));
    }

    [Fact]
    public void FinishedAdPays100Coins()
    {
        Lobby();
        var button = Get<Button>(P + "button_ShowAd");
        // Until an ad is ready, the button is not interactable and its animator is off. Both turn
        // on one frame after the ad becomes ready and off again one frame after it is shown.
        Assert.False(button.interactable || Get<Animator>(P + "button_ShowAd").enabled);
        Advertisement.SetReady("rewardedVideo", ShowResult.Finished);
        Host.Frame();
        Assert.True(button.interactable && Get<Animator>(P + "button_ShowAd").enabled);
        Click(P + "button_ShowAd");
        // A finished ad adds 100 coins to both the label and the pref.
        Assert.Equal("100", Text(P + "text_Coins"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Host.Frame();
        Assert.False(button.interactable || Get<Animator>(P + "button_ShowAd").enabled);
    }

    [Fact]
    public void ShopSelectsAndBuysAvatars()
    {
        PlayerPrefs.SetInt("coins", 250);
        Lobby();
        Open("Button_Shop");
        var views = Scenes.Avatars.Select(a => Get<View_InventoryAvatar>(Shop + "Content/" + a)).ToArray();
        Assert.Equal(Scenes.Avatars, views.Select(v => Name(v.image_Character)));
        Assert.All(views, v => Assert.Equal("100", v.text_Price.text));
        // Only the bird starts owned, with no price and no _2dxFx effect. The other avatars cost
        // 100.
        Assert.Equal(new[] { false, true, true, true }, views.Select(v => v.obj_price.activeSelf));
        Assert.Equal(new[] { false, true, true, true }, views.Select(v => v._2dxFx.enabled));
        Click(Shop + "Content/bat");
        // Buying bat with 250 coins leaves 150, sets the "101" pref to 1, selects bat and clears
        // its price and effect.
        Assert.Equal(("150", 1, "bat"), (Text(P + "text_Coins"), PlayerPrefs.GetInt("101"), PlayerPrefs.GetString("avatar")));
        Assert.False(views[1].obj_price.activeSelf || views[1]._2dxFx.enabled);
        Assert.Equal("bat", Sprite(P + "image_Avatar"));
        Assert.NotNull(GameObject.Find(Shop + "Content/bat/icon_Selected"));
        // Selecting an owned avatar costs nothing.
        Click(Shop + "Content/bird");
        Assert.Equal(("150", "bird"), (Text(P + "text_Coins"), PlayerPrefs.GetString("avatar")));
        Assert.NotNull(GameObject.Find(Shop + "Content/bird/icon_Selected"));
    }

    [Fact]
    public void ShopWithoutEnoughCoinsOpensPopupOnly()
    {
        // At 99 coins, one short of the price, clicking bee only opens the popup. The coins, the
        // avatar, the "102" pref and bee's price tag are unchanged.
        PlayerPrefs.SetInt("coins", 99);
        Lobby();
        Open("Button_Shop");
        Assert.Null(GameObject.Find(Shop + "Popup"));
        Click(Shop + "Content/bee");
        Assert.NotNull(GameObject.Find(Shop + "Popup"));
        Assert.Equal(("99", "bird", 0), (Text(P + "text_Coins"), PlayerPrefs.GetString("avatar"), PlayerPrefs.GetInt("102")));
        Assert.NotNull(GameObject.Find(Shop + "Content/bird/icon_Selected"));
        Assert.True(Get<View_InventoryAvatar>(Shop + "Content/bee").obj_price.activeSelf);
    }

    [Fact]
    public void SkippedFailedOrMissingAdsPayNothing()
    {
        Lobby();
        // A click before any ad is ready, then two clicks each after Skipped and Failed results,
        // add no coins.
        Click(P + "button_ShowAd");
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.SetReady("rewardedVideo", result);
            Host.Frame();
            Click(P + "button_ShowAd");
            Click(P + "button_ShowAd");
        }
        Assert.Equal(("0", 0), (Text(P + "text_Coins"), PlayerPrefs.GetInt("coins")));
    }
}

public class DemoTests : SceneTest
{
    [Fact]
    public void DemoLogsRaisedValueUntilDisposed()
    {
        Scenes.Demo();
        // These scenes are woken with Host.Wake directly, not through a Run call.
        Host.Wake();
        Host.Frame();
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        // Each Space press logs "Demo " and then "Go nObserver", with n counting up from 0.
        Assert.Equal(new[] { "Demo ", "Go 0Observer", "Demo ", "Go 1Observer" }, Host.Log);
        Host.PressKey(KeyCode.A);
        Host.Frame();
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        // After A, a further Space press adds nothing to the log.
        Assert.Equal(4, Host.Log.Count);
    }

    [Fact]
    public void StateDemoLogsEntryAndEnd()
    {
        Scenes.Test();
        Host.Wake();
        Host.Frame();
        Host.PressKey(KeyCode.B);
        Host.Frame();
        // B enters State_Run. After A at 1 s, State_Idlo has been entered by 2.8 s.
        Assert.Equal(new[] { "EnterState State_Run" }, Host.Log);
        Host.Run(1f);
        Host.PressKey(KeyCode.A);
        Host.Run(1.8f);
        Assert.Equal(new[] { "EnterState State_Run", "EnterState State_Idlo" }, Host.Log);
        Host.Run(0.3f);
        // The end lines come later: "State_Run end" is the last entry by 3.1 s and "State_Idlo
        // end" by 4.1 s.
        Assert.Equal("State_Run end", Host.Log.Last());
        Host.Run(1f);
        Assert.Equal("State_Idlo end", Host.Log.Last());
    }
}
