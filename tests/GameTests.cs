/*
 * Plays the game scene on the host's simulated clock, with scripted touches, key presses and stick
 * axes, and checks the tutorial, the match start, controls, scoring, balloon popping, dying, the
 * settle panel and the match clock. Each test first sets PlayerPrefs, then opens the scene and
 * moves time forward with Host.Run or Host.Frame. It then reads the result through GameObject.Find
 * paths and public component fields. Most tests begin with StartMatch, which returns the Player
 * once the countdown is over. Pop and Kill put one character's body into another's balloons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : SceneTest
{
    /// <summary>
    /// Info and Settle are path prefixes that get a child name appended, while Next is the full
    /// path of the tutorial button.
    /// </summary>
    const string Info = "Canvas/Panel_GameInfo/", Settle = "Canvas/Panel_Settle/", Next = "Canvas/Panel_Tutorial/button_Next";

    static void Open() => Scenes.Game().Run();

    // A saved profile that skips the tutorial, the scene run, and its frames until Play (0.5 s + 3 s countdown).
    static Player StartMatch(Action atSpawn = null)
    {
        // A first_time of 0 skips the tutorial, and a finished match saves that value (see the
        // first test), so a tutorial page never delays the spawn times below.
        PlayerPrefs.SetInt("first_time", 0);
        // Zeroing both axes before the scene opens keeps a stick value set earlier from aiming the
        // new player.
        ETCInput.SetAxis("Horizontal", 0f);
        ETCInput.SetAxis("Vertical", 0f);
        Open();
        // Characters appear between 0.4 s and 0.6 s, so atSpawn can move them before the countdown
        // ends and play begins.
        Host.Run(0.6f);
        atSpawn?.Invoke();
        // A total of 3.6 s is past the 3.4 to 3.6 s window in which controls and stars appear, so
        // the caller starts in open play.
        Host.Run(3f);
        return Object.FindObjectOfType<Player>();
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden panel or page counts as not shown.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(path) != null;
    static Enemy[] Enemies() => Object.FindObjectsOfType<Enemy>();
    static int Stars() => Object.FindObjectsOfType<Star>().Length;
    /// <summary>
    /// Score reads the reactive value, which changes at once, while text_Score follows only after
    /// the 0.6 s delta display.
    /// </summary>
    static int Score(CharacterBase c) => c._Data.rxScore.Value;
    static Collider2D Coll(Component c) => c.GetComponentInChildren<Collider2D>();
    /// <summary>
    /// Sprite names take the form avatar_frame, which is why tests split them on '_'.
    /// </summary>
    static string Body(CharacterBase c) => c.anim_body.GetComponent<SpriteRenderer>().sprite.name;
    static float Alpha(CharacterBase c) => c.anim_body.GetComponent<SpriteRenderer>().color.a;

    // The attacker's body enters the victim's balloon i.
    static void Pop(CharacterBase victim, int i, CharacterBase attacker) => Host.Touch(attacker.coll_body, Coll(victim.balloons[i]));

    /// <summary>
    /// The 2.1 s gap outlasts the roughly 2 s dizzy spell that follows the first pop, so the second
    /// pop counts. The final 1 s covers the 0.7 to 0.9 s it takes the settle panel to open after
    /// the last balloon.
    /// </summary>
    static void Kill(CharacterBase victim, CharacterBase attacker)
    {
        Pop(victim, 0, attacker);
        Host.Run(2.1f);
        Pop(victim, 1, attacker);
        Host.Run(1f);
    }

    [Fact]
    public void FirstMatchShowsTheTutorialPageByPage()
    {
        // first_time is not set, so the tutorial opens on Page1.
        Open();
        Host.Run(0.8f);
        Assert.True(Shown("Canvas/Panel_Tutorial/Page1"));
        Assert.False(Shown("Canvas/Panel_Tutorial/Page2"));
        Click(Next);
        Host.Run(0.3f);
        // Three clicks within 0.3 s move only one page. Page2 is still hidden 1.1 s after the
        // first click, shows by 1.4 s, and Page3 stays hidden.
        Click(Next);
        Click(Next);
        Host.Run(0.8f);
        Assert.False(Shown("Canvas/Panel_Tutorial/Page2"));
        Host.Run(0.3f);
        Assert.Equal("Right or Space: fly", Text("Canvas/Panel_Tutorial/Page2"));
        Assert.False(Shown("Canvas/Panel_Tutorial/Page1"));
        Assert.False(Shown("Canvas/Panel_Tutorial/Page3"));
        Click(Next);
        Host.Run(1.1f);
        Assert.Equal("Pop balloons, catch stars", Text("Canvas/Panel_Tutorial/Page3"));
        // No Player exists while the tutorial is still open.
        Assert.Null(Object.FindObjectOfType<Player>());
        Click(Next);
        Host.Run(1.1f);
        Assert.False(Shown("Canvas/Panel_Tutorial"));
        // The 3.5 s after the tutorial closes covers the spawn and the countdown, so a player
        // exists to be killed.
        Host.Run(3.5f);
        var player = Object.FindObjectOfType<Player>();
        Kill(player, Enemies()[0]);
        // The finished match saves first_time as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("first_time"));

        // PlayerPrefs persist across Open calls, so this second run skips the tutorial and spawns
        // the player by 0.6 s.
        Open();
        Host.Run(0.6f);
        Assert.False(Shown("Canvas/Panel_Tutorial"));
        Assert.NotNull(Object.FindObjectOfType<Player>());
    }

    [Fact]
    public void PrepareSpawnsTheCharactersAndCountsDown()
    {
        PlayerPrefs.SetInt("first_time", 0);
        PlayerPrefs.SetString("playerName", "Ann");
        PlayerPrefs.SetString("avatar", "bee");
        Open();
        // The spawn time is bracketed: there is no player at 0.4 s and there is one at 0.6 s.
        Host.Run(0.4f);
        Assert.Null(Object.FindObjectOfType<Player>());
        Host.Run(0.2f);
        var player = Object.FindObjectOfType<Player>();
        Assert.Equal("Ann", player.text_Name.text);
        Assert.StartsWith("bee_", Body(player));
        Assert.Equal(3, Enemies().Length);
        Assert.All(Enemies(), e =>
        {
            Assert.Contains(e.text_Name.text, PlayerNameLibrary.names);
            // Enemy names come from PlayerNameLibrary.names and their avatars from Scenes.Avatars,
            // so only membership is checked.
            Assert.Contains(Body(e).Split('_')[0], Scenes.Avatars);
        });
        Assert.True(Get<AudioSource>("MusicPlayer").isPlaying);
        Assert.Equal("180", Text(Info + "text_Time"));
        var counts = new List<string>();
        // The countdown is sampled at 0.6, 1.6, 2.6 and 3.6 s and reads 3, 2, 1 and then empty
        // text.
        for (int i = 0; i < 4; i++)
        {
            counts.Add(Text(Info + "text_CountDown"));
            Host.Run(1f);
        }
        Assert.Equal(new[] { "3", "2", "1", "" }, counts);

        // An empty saved name falls back to the fixed default name, and music_on 0 keeps the music
        // player silent.
        PlayerPrefs.SetString("playerName", "");
        PlayerPrefs.SetInt("music_on", 0);
        Open();
        Host.Run(0.6f);
        Assert.Equal("游客", Object.FindObjectOfType<Player>().text_Name.text);
        Assert.False(Get<AudioSource>("MusicPlayer").isPlaying);
    }

    [Fact]
    public void PlayShowsControlsSpawnsStarsAndCountsTime()
    {
        PlayerPrefs.SetInt("first_time", 0);
        Open();
        // Play begins between 3.4 s and 3.6 s, when the controls appear and 20 stars are placed at
        // once.
        Host.Run(3.4f);
        Assert.False(ETCInput.IsControlVisible("Left_Joystick"));
        Assert.Equal(0, Stars());
        Host.Run(0.2f);
        Assert.True(ETCInput.IsControlVisible("Left_Joystick"));
        Assert.True(ETCInput.IsControlVisible("Right"));
        Assert.Equal(20, Stars());
        Assert.Equal("180", Text(Info + "text_Time"));
        // After that, each second lowers the clock by one and adds one star.
        Host.Run(1f);
        Assert.Equal("179", Text(Info + "text_Time"));
        Assert.Equal(21, Stars());
        Host.Run(1f);
        Assert.Equal("178", Text(Info + "text_Time"));
        Assert.Equal(22, Stars());
    }

    [Fact]
    public void StickAimsAndSpaceOrRightJumps()
    {
        var player = StartMatch();
        ETCInput.SetAxis("Horizontal", 1f);
        Host.Run(0.5f);
        // With a full right stick the body's up vector points almost straight along +x.
        Assert.True(player.tran_body.up.x > 0.99f);
        Assert.True(player.isFacingRight);
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        // A Space jump from the right-aimed stick gives a velocity of (2.8, 5.2).
        Assert.Equal(2.8f, player.rb.velocity.x, 3);
        Assert.Equal(5.2f, player.rb.velocity.y, 3);
        Host.Run(1.3f);
        ETCInput.SetAxis("Horizontal", -0.5f);
        ETCInput.SetAxis("Vertical", 0.5f);
        // A stick of (-0.5, 0.5) turns the body to 45 degrees, with up.x at -0.707, and the player
        // faces left.
        Host.Run(0.5f);
        Assert.False(player.isFacingRight);
        Assert.Equal(-0.707f, player.tran_body.up.x, 2);
        // The on-screen Right button also jumps, here with a velocity of (-2, 6).
        ETCInput.PressButton("Right");
        Host.Frame();
        Assert.Equal(-2f, player.rb.velocity.x, 3);
        Assert.Equal(6f, player.rb.velocity.y, 3);
        // Both axes go back to zero so no stick value lingers.
        ETCInput.SetAxis("Horizontal", 0f);
        ETCInput.SetAxis("Vertical", 0f);
    }

    [Fact]
    public void EnemiesFaceTheMiddleAndJump()
    {
        Enemy[] e = null;
        // The positions are set before play, at right-top, left-middle and bottom-middle.
        StartMatch(() =>
        {
            e = Enemies();
            e[0].transform.position = new Vector3(12f, 4.5f, 0f);
            e[1].transform.position = new Vector3(-12f, 0f, 0f);
            e[2].transform.position = new Vector3(0f, -4.5f, 0f);
        });
        // Enemies on either side face toward x = 0.
        Assert.False(e[0].isFacingRight);
        Assert.True(e[1].isFacingRight);
        Assert.Equal(Vector2.zero, e[1].rb.velocity);
        // The lowest enemy is already jumping when play starts. The middle one jumps within 1.7 s,
        // while the top one is still at rest then.
        Assert.Equal(6.8f, e[2].rb.velocity.y, 3);
        Host.Run(1.7f);
        Assert.Equal(6.8f, e[1].rb.velocity.y, 3);
        Assert.Equal(Vector2.zero, e[0].rb.velocity);
    }

    [Fact]
    public void StarsPickupsAndKnockOuts()
    {
        var player = StartMatch();
        var star = Object.FindObjectOfType<Star>();
        // A star adds one point, and the star object is deactivated rather than destroyed.
        Host.Touch(player.coll_body, Coll(star));
        Assert.Equal(1, Score(player));
        Assert.False(star.gameObject.activeSelf);

        // The KnockOut collider makes the character dizzy and half transparent. The icon has
        // drained about halfway at 1 s, and by 2.1 s the character is free with an empty icon.
        Host.Touch(player.coll_body, Get<Collider2D>("KnockOut"));
        Assert.Same(player.state_Dizzy, player.CurState);
        Assert.Equal(0.4f, Alpha(player));
        Host.Run(1f);
        Assert.InRange(player.icon_Dizzy.fillAmount, 0.4f, 0.6f);
        Host.Run(1.1f);
        Assert.Same(player.State_Free, player.CurState);
        Assert.Equal(1f, Alpha(player));
        Assert.Equal(0f, player.icon_Dizzy.fillAmount);

        // A balloon pickup appears within 8 s of the pop, and touching it restores the missing
        // balloon.
        Pop(player, 0, Enemies()[0]);
        Host.Run(8f);
        var pickup = Object.FindObjectOfType<Balloon>();
        Assert.False(player.balloons[0].isON);
        Host.Touch(player.coll_body, Coll(pickup));
        Assert.True(player.balloons[0].isON);
        Assert.False(pickup.gameObject.activeSelf);
    }

    [Fact]
    public void PoppingABalloonPaysTheAttackerAndDizziesTheVictim()
    {
        var player = StartMatch();
        var enemy = Enemies()[0];
        enemy._Data.rxScore.Value = 40;
        var stars = Stars();
        // Popping a balloon from a score of 40 costs the owner 20 percent (8). The popper gains
        // the same 8, and half of that loss (4) is dropped as stars.
        Pop(enemy, 0, player);
        Assert.Equal(8, Score(player));
        Assert.Equal(32, Score(enemy));
        Assert.Equal(stars + 4, Stars());
        Assert.Same(enemy.state_Dizzy, enemy.CurState);
        Assert.False(enemy.balloons[0].isON);
        Assert.False(Coll(enemy.balloons[0]).enabled);
        // A popped balloon and its collider stay off for 40 s, checked as off at 39.5 s and back
        // on at 40.1 s.
        Host.Run(39.5f);
        Assert.False(enemy.balloons[0].isON);
        Host.Run(0.6f);
        Assert.True(enemy.balloons[0].isON);
        Assert.True(Coll(enemy.balloons[0]).enabled);
    }

    [Fact]
    public void WaterDrainsTheScoreAndRightsTheBody()
    {
        var player = StartMatch();
        var water = Get<Collider2D>("Water");
        ETCInput.SetAxis("Horizontal", 1f);
        Host.Run(0.5f);
        // The stick has tilted the body sideways before the water is touched.
        Assert.True(player.tran_body.up.y < 0.1f);
        player._Data.rxScore.Value = 10;
        Host.Touch(water, player.coll_body);
        var scores = new List<int>();
        for (int i = 0; i < 8; i++)
        {
            if (i == 3)
            {
                Assert.True(player.tran_body.up.y > 0.95f);
                // The player leaves the water during the fourth second and re-enters during the
                // fifth, so the drain pauses for one second.
                Host.Leave(water, player.coll_body);
            }
            if (i == 4)
                Host.Touch(water, player.coll_body);
            Host.Run(1f);
            scores.Add(Score(player));
        }
        // Starting from 10, the readings are 7, 5 and 3 in the water, 3 while out of it, and then
        // 2, 1, 0 and 0 once back in, so the score never goes below zero. By the fourth second the
        // body has also been turned upright.
        Assert.Equal(new[] { 7, 5, 3, 3, 2, 1, 0, 0 }, scores);
        ETCInput.SetAxis("Horizontal", 0f);
    }

    [Fact]
    public void ScoresShowDeltasThenSettleAndTheTableSortsThem()
    {
        var player = StartMatch();
        var enemy = Enemies()[0];
        foreach (var star in Object.FindObjectsOfType<Star>().Take(10))
            Host.Touch(player.coll_body, Coll(star));
        // For 0.6 s the score text keeps the old value while a yellow delta shows the gain, after
        // which the total updates and the delta clears.
        Assert.Equal("0", player.text_Score.text);
        Assert.Equal("+10", player.text_DeltaScore.text);
        Assert.Equal(Color.yellow, player.text_DeltaScore.color);
        Host.Run(0.6f);
        Assert.Equal("10", player.text_Score.text);
        Assert.Equal("", player.text_DeltaScore.text);
        Assert.Equal(1f + 20f / 150f, player.tran_body.localScale.x, 4);

        Pop(player, 0, enemy);
        // A loss shows in white: 20 percent of 10 gives -2, and the popper still gains the minimum
        // of 5.
        Assert.Equal("-2", player.text_DeltaScore.text);
        Assert.Equal(Color.white, player.text_DeltaScore.color);
        Assert.Equal("+5", enemy.text_DeltaScore.text);
        Host.Run(0.6f);
        Assert.Equal("8", player.text_Score.text);
        Assert.Equal("5", enemy.text_Score.text);
        // The table rows are sorted by score from highest to lowest, with the player's row named
        // in green and other rows in black.
        var rows = Enumerable.Range(1, 4).Select(i => "Canvas/Panel_CharacterInfos/layout_Views/Row" + i + "/").ToArray();
        Assert.Equal(player.text_Name.text, Text(rows[0] + "text_Name"));
        Assert.Equal(new Color(88f / 255f, 1f, 0f), Get<Text>(rows[0] + "text_Name").color);
        Assert.Equal("8", Text(rows[0] + "text_Score"));
        Assert.Equal(enemy.text_Name.text, Text(rows[1] + "text_Name"));
        Assert.Equal(Color.black, Get<Text>(rows[1] + "text_Name").color);
        Assert.Equal("5", Text(rows[1] + "text_Score"));
        Assert.Equal("0", Text(rows[3] + "text_Score"));
    }

    [Fact]
    public void SettleShowsTheResultAndResurrectsOrQuits()
    {
        PlayerPrefs.SetInt("coins", 150);
        var player = StartMatch();
        var enemy = Enemies()[0];
        // From a score of 20, the first pop costs 4 and leaves 16. The killing pop costs nothing,
        // so the settle panel shows 16, which is saved as the new best.
        player._Data.rxScore.Value = 20;
        Kill(player, enemy);
        Assert.Equal("16", Text(Settle + "text_Score"));
        // The coin total is unchanged at this point, and the "+1" is only paid out on Quit (51
        // below).
        Assert.Equal("150", Text(Settle + "text_Coins"));
        Assert.Equal("+1", Text(Settle + "text_CoinsPlus"));
        Assert.Equal(16, PlayerPrefs.GetInt("bestScore"));
        Assert.True(Shown(Settle + "obj_BestScore"));
        Assert.False(Shown(Settle + "button_Resurrect/imange_ResurrectLock"));

        // Resurrecting plays the Pressed trigger at once but takes 100 coins only after a delay of
        // up to 0.2 s. It then hides the panel and restores the player with full balloons while
        // the clock keeps running.
        Click(Settle + "button_Resurrect");
        Assert.Equal("Pressed", Get<Animator>(Settle + "button_Resurrect").lastTrigger);
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Host.Run(0.2f);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.False(Shown("Canvas/Panel_Settle"));
        Assert.Same(player.State_Free, player.CurState);
        Assert.Equal(1f, Alpha(player));
        Assert.True(player.balloons.All(b => b.isON));
        var time = Text(Info + "text_Time");
        Host.Run(1f);
        Assert.NotEqual(time, Text(Info + "text_Time"));

        Kill(player, enemy);
        // The second death leaves 16 - 3 = 13, below the best of 16. The resurrect lock now shows,
        // and with 50 coins the click changes nothing.
        Assert.Equal("13", Text(Settle + "text_Score"));
        Assert.False(Shown(Settle + "obj_BestScore"));
        Assert.True(Shown(Settle + "button_Resurrect/imange_ResurrectLock"));
        Click(Settle + "button_Resurrect");
        Host.Run(0.2f);
        Assert.True(Shown("Canvas/Panel_Settle"));
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Click(Settle + "button_Quit");
        Assert.Equal(51, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void BoatsReleaseRisingPickupsPlatformsMoveAndTheCameraFollows()
    {
        // A fixed random seed keeps the boat, platform and balloon timing repeatable.
        UnityEngine.Random.InitState(1);
        var player = StartMatch();
        var camera = Find("Main Camera").transform;
        Assert.True((camera.position - player.transform.position).magnitude < 0.01f);
        var platform = Find("MovingPlatform").transform;
        Host.Run(1f);
        var x = platform.position.x;
        // The platform swings about x = 0: it sits between 1 and 1.2 from the middle at 1 s and on
        // the mirrored side 6 s later, always at y = 1.
        Assert.InRange(Mathf.Abs(x), 1f, 1.2f);
        Host.Run(3.8f);
        Assert.Empty(Object.FindObjectsOfType<Balloon>());
        Host.Run(2.2f);
        Assert.InRange(platform.position.x + x, -0.2f, 0.2f);
        Assert.Equal(1f, platform.position.y);

        // No balloon exists at 4.8 s, so frames are stepped until a boat releases one at x = ±6.
        while (Object.FindObjectOfType<Balloon>() == null)
            Host.Frame();
        var balloon = Object.FindObjectOfType<Balloon>();
        Assert.Equal(6f, Mathf.Abs(balloon.transform.position.x));
        var y = balloon.transform.position.y;
        // The balloon rises one unit per second, so waiting 6.9 - y seconds brings it to 6.9. It
        // is deactivated within the next 0.2 s.
        Host.Run(6.9f - y);
        Assert.True(balloon.gameObject.activeSelf);
        Assert.Equal(6.9f, balloon.transform.position.y, 1);
        Host.Run(0.2f);
        Assert.False(balloon.gameObject.activeSelf);
    }

    [Fact]
    public void BodiesCycleTheirAvatarFramesWhenJumping()
    {
        PlayerPrefs.SetString("avatar", "bat");
        var player = StartMatch();
        var frame = Body(player);
        Host.Run(0.5f);
        // The body frame stays still while idle.
        Assert.Equal(frame, Body(player));
        Host.PressKey(KeyCode.Space);
        var seen = new HashSet<string>();
        for (int i = 0; i < 36; i++)
        {
            Host.Frame();
            seen.Add(Body(player));
        }
        // Over the 36 frames after a jump, the bat body shows all four frames bat_0 to bat_3, and
        // Substring keeps only that prefix of each name.
        Assert.Equal(new[] { "bat_0", "bat_1", "bat_2", "bat_3" }, seen.Select(s => s.Substring(0, 5)).OrderBy(s => s));
        frame = Body(player);
        Host.Run(0.5f);
        Assert.Equal(frame, Body(player));
    }

    [Fact]
    public void SmallScoresStillPayFiveAndTheLastBalloonKills()
    {
        var player = StartMatch();
        var enemy = Enemies()[0];
        // At a score of 10, 20 percent is 2, so the owner drops to 8 and drops 1 star. The popper
        // still gains the minimum of 5.
        enemy._Data.rxScore.Value = 10;
        var stars = Stars();
        Pop(enemy, 0, player);
        Assert.Equal(5, Score(player));
        Assert.Equal(8, Score(enemy));
        Assert.Equal(stars + 1, Stars());
        Host.Run(2.1f);
        // The last balloon kills: the popper gains 5 more, the dead character's score stays at 8,
        // and its alpha drops to 0.4.
        Pop(enemy, 1, player);
        Assert.Equal(10, Score(player));
        Assert.Equal(8, Score(enemy));
        Assert.Same(enemy.State_Dead, enemy.CurState);
        Assert.Equal(0.4f, Alpha(enemy));
        // By 3.1 s the dead enemy has its shield and all its balloons again. It stays dead at 5.9
        // s and is back by 6.1 s with the shield off and alpha at 1.
        Host.Run(3.1f);
        Assert.True(enemy.icon_Shield.gameObject.activeSelf);
        Assert.True(enemy.balloons.All(b => b.isON));
        Host.Run(2.8f);
        Assert.Same(enemy.State_Dead, enemy.CurState);
        Host.Run(0.2f);
        Assert.NotSame(enemy.State_Dead, enemy.CurState);
        Assert.False(enemy.icon_Shield.gameObject.activeSelf);
        Assert.Equal(1f, Alpha(enemy));

        Pop(player, 0, enemy);
        Host.Run(2.1f);
        Pop(player, 1, enemy);
        // The settle panel opens between 0.7 s and 0.9 s after the player's last balloon pops.
        Host.Run(0.7f);
        Assert.False(Shown("Canvas/Panel_Settle"));
        Host.Run(0.2f);
        Assert.True(Shown("Canvas/Panel_Settle"));
    }

    [Fact]
    public void TheClockPaysEnemiesTwoThenFiveAndEndsAtZero()
    {
        PlayerPrefs.SetInt("coins", 100);
        StartMatch();
        var water = Get<Collider2D>("Water");
        var enemies = Enemies();
        // Holding every enemy in the water keeps its score at 0 for the first 30 s, while the
        // stars grow to 20 + 30 = 50.
        foreach (var e in enemies)
            Host.Touch(water, e.coll_body);
        Host.Run(30.5f);
        Assert.Equal("150", Text(Info + "text_Time"));
        Assert.Equal(50, Stars());
        Assert.All(enemies, e => Assert.Equal(0, Score(e)));
        foreach (var e in enemies)
            Host.Leave(water, e.coll_body);
        Host.Run(29f);
        Assert.Equal("121", Text(Info + "text_Time"));
        // From time 150 to time 121 (29 s), the enemies' total rises by 2 per second to 58. From
        // time 120 on it rises by 5 per second: 63 + 119 × 5 = 658 at time 1.
        Assert.Equal(58, enemies.Sum(Score));
        Host.Run(1f);
        Assert.Equal(63, enemies.Sum(Score));
        Host.Run(119f);
        Assert.Equal("1", Text(Info + "text_Time"));
        Assert.Equal(658, enemies.Sum(Score));
        Assert.False(Shown("Canvas/Panel_Settle"));
        Host.Run(1f);
        Assert.Equal("0", Text(Info + "text_Time"));
        // At zero the scoring stops and the stars are cleared. The controls hide, and even with
        // 100 coins the resurrect lock shows.
        Assert.Equal(658, enemies.Sum(Score));
        Assert.Equal(0, Stars());
        Assert.False(ETCInput.IsControlVisible("Right"));
        Assert.True(Shown(Settle + "button_Resurrect/imange_ResurrectLock"));
    }
}
