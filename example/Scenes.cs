/*
 * Each builder first clears Host and sets its loading flag. Components added while the scene is
 * being built therefore get no Awake or OnEnable until Run or Host.Wake starts it. Objects are
 * made through small helpers (Obj, Add, T, I, Sprite) that attach children with local coordinates.
 * The game components' public fields are then filled by hand. Character, star and balloon prefabs
 * are built as ordinary objects and then moved out of the scene with Host.Prefab. Context gathers
 * the scene object's MonoInstallers together with the ScriptableObject installers made by Assets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Zenject;

// What the scene files and prefabs hold. Lobby and Game return their SceneContext (call Run);
// Demo and Test have none (call Host.Wake).
public static class Scenes
{
    /// <summary>
    /// This order is used for the shop entries, the avatar atlas and the inventory list. Each name
    /// also yields four character frames, for example "bee" gives bee_0 to bee_3.
    /// </summary>
    public static readonly string[] Avatars = { "bird", "bat", "bee", "dragon" };
    /// <summary>
    /// Game creates bare objects with these names, and Program.Show reports whether ETCInput shows
    /// them.
    /// </summary>
    public static readonly string[] Controls = { "Left_Joystick", "Right" };

    public static SceneContext Lobby()
    {
        // Reset destroys everything from a previous build and clears time, input and the log, so
        // each builder starts from nothing.
        Host.Reset();
        Host.BeginScene();
        MainCamera();
        var scene = Obj("SceneContext", null, typeof(SceneContext), typeof(LobbyInstaller));
        // The settings are set directly on the installer's public field, as a scene file would set
        // them.
        scene.GetComponent<LobbyInstaller>()._settings = new LobbyInstaller.Settings
        {
            musicPlayer = Music("lobby"),
            soundPlayer = Sound(),
        };

        var canvas = Obj("Canvas", null).transform;
        var lobby = Obj("Panel_Lobby", canvas, typeof(Panel_Lobby)).GetComponent<Panel_Lobby>();
        var settings = Obj("Panel_Settings", canvas, typeof(Panel_Settings), typeof(AutoHide));
        var shop = Obj("Panel_Shop", canvas, typeof(Panel_Shop), typeof(AutoHide));

        var p = lobby.transform;
        lobby.text_Coins = T("text_Coins", p, "0");
        lobby.text_BestScore = T("text_BestScore", p, "0");
        lobby.button_ShowAd = Add<Button>("button_ShowAd", p);
        // The Animator sits on the same object as the ad button.
        lobby.anim_ShowAd = lobby.button_ShowAd.gameObject.AddComponent<Animator>();
        lobby.input_Name = Add<InputField>("input_Name", p);
        lobby.image_Avatar = I("image_Avatar", p, "bird");
        // These listeners only activate their panels; nothing set up here deactivates them.
        Add<Button>("Button_Settings", p).onClick.AddListener(() => settings.SetActive(true));
        Add<Button>("Button_Shop", p).onClick.AddListener(() => shop.SetActive(true));

        p = settings.transform;
        // The settings panel has its own input_Name, separate from the lobby's. The two share a
        // name, so only their full paths tell them apart.
        settings.GetComponent<Panel_Settings>().input_Name = Add<InputField>("input_Name", p);
        AudioButton("Button_Music", p, AudioPlayers.Music, "music");
        AudioButton("Button_Sound", p, AudioPlayers.Sound, "sound");

        var panel = shop.GetComponent<Panel_Shop>();
        p = shop.transform;
        panel.icon_Selected = I("icon_Selected", p, "selected").transform;
        panel.content_Inventorys = Obj("Content", p).transform;
        foreach (var avatar in Avatars)
        {
            var view = Obj(avatar, panel.content_Inventorys, typeof(Button), typeof(View_InventoryAvatar)).GetComponent<View_InventoryAvatar>();
            view.button_Buy = view.GetComponent<Button>();
            view.image_Character = I("image_Character", view.transform, null);
            view._2dxFx = view.image_Character.gameObject.AddComponent<_2dxFX_GrayScale>();
            view.text_Price = T("text_Price", view.transform, "");
            view.obj_price = view.text_Price.gameObject;
        }
        // The popup's Text is on the popup's own object.
        panel.popup = Obj("Popup", p, typeof(Popup), typeof(Text)).GetComponent<Popup>();
        panel.popup.GetComponent<Text>().text = "Not enough coins";

        return Context(scene, false);
    }

    public static SceneContext Game()
    {
        Host.Reset();
        Host.BeginScene();
        // The camera carries FollowTarget with lerp 5.
        MainCamera().AddComponent<FollowTarget>().lerp = 5f;
        var scene = Obj("SceneContext", null, typeof(SceneContext), typeof(GameInstaller), typeof(PropInstaller));
        // The player prefab is built facing right and the enemy prefab facing left. The round time
        // (180) and enemyCount (3) are passed as they stand.
        scene.GetComponent<GameInstaller>()._settings = new GameInstaller.Settings
        {
            musicPlayer = Music("game"),
            soundPlayer = Sound(),
            time = 180,
            prefab_Player = Character<Player>("Player", true),
            prefab_Enemy = Character<Enemy>("Enemy", false),
            enemyCount = 3,
        };
        scene.GetComponent<PropInstaller>()._settings = new PropInstaller.Settings
        {
            prefab_Star = StarPrefab(),
            starCount = 20,
            prefab_Ballon = BalloonPrefab(),
            ballonCount = 5,
        };

        // Two boats are placed symmetrically at x = −6 and x = 6, both at y = −4.
        Sprite("Boat_1", null, "boat", new Vector3(-6f, -4f, 0f)).gameObject.AddComponent<Boat>();
        Sprite("Boat_2", null, "boat", new Vector3(6f, -4f, 0f)).gameObject.AddComponent<Boat>();
        var platform = Sprite("MovingPlatform", null, "platform", new Vector3(0f, 1f, 0f)).gameObject;
        // Layer numbers come from casting the Layer enum, so they follow its values.
        platform.layer = (int)Layer.Field;
        platform.AddComponent<BoxCollider2D>();
        // The platform gets two target points, (−3, 1) and (3, 1), at its own height of y = 1.
        platform.AddComponent<MovingPlatform>().targets = new[] { new Vector3(-3f, 1f, 0f), new Vector3(3f, 1f, 0f) };
        // Water has only a trigger box, the "Water" tag and the Water layer; it has no sprite.
        var water = Obj("Water", null, typeof(BoxCollider2D));
        water.GetComponent<Collider2D>().isTrigger = true;
        water.tag = "Water";
        water.layer = (int)Layer.Water;
        var knockOut = Sprite("KnockOut", null, "spikes", new Vector3(0f, 5f, 0f)).gameObject;
        knockOut.AddComponent<BoxCollider2D>();
        knockOut.tag = "KnockOut";
        knockOut.layer = (int)Layer.Field;

        var canvas = Obj("Canvas", null).transform;
        var info = Obj("Panel_GameInfo", canvas, typeof(Panel_GameInfo)).GetComponent<Panel_GameInfo>();
        info.text_CountDown = T("text_CountDown", info.transform, "");
        info.text_Time = T("text_Time", info.transform, "");

        var table = Obj("Panel_CharacterInfos", canvas, typeof(Panel_CharacterInfos)).GetComponent<Panel_CharacterInfos>();
        table.layout_Views = Obj("layout_Views", table.transform).transform;
        // Builds four rows, Row1 to Row4, each with a name and a score text.
        for (int i = 1; i <= 4; i++)
        {
            var row = Obj("Row" + i, table.layout_Views, typeof(View_CharacterInfo)).GetComponent<View_CharacterInfo>();
            row.text_Name = T("text_Name", row.transform, "");
            row.text_Score = T("text_Score", row.transform, "");
        }

        // The panel is its own popup: Popup.Open() activates the popup's object, and OnEnable fills the panel.
        var settle = Obj("Panel_Settle", canvas, typeof(Popup), typeof(Panel_Settle)).GetComponent<Panel_Settle>();
        var p = settle.transform;
        // Its popup is the Popup component on its own object, so opening the popup shows this
        // panel.
        settle.popup = settle.GetComponent<Popup>();
        settle.text_Score = T("text_Score", p, "");
        settle.text_Coins = T("text_Coins", p, "");
        settle.text_CoinsPlus = T("text_CoinsPlus", p, "");
        settle.image_Avatar = I("image_Avatar", p, "bird");
        settle.button_Share = Add<Button>("button_Share", p);
        settle.button_Quit = Add<Button>("button_Quit", p);
        settle.button_Quit.onClick.AddListener(settle.OnClickQuit);
        // Resurrect uses AnimatedButton with an Animator rather than a Button. Its lock image is a
        // child of that button.
        settle.button_Resurrect = Obj("button_Resurrect", p, typeof(Animator), typeof(AnimatedButton)).GetComponent<AnimatedButton>();
        settle.button_Resurrect.onClick.AddListener(settle.OnClickResurrect);
        settle.imange_ResurrectLock = I("imange_ResurrectLock", settle.button_Resurrect.transform, "lock");
        settle.obj_BestScore = T("obj_BestScore", p, "New best score!").gameObject;

        var tutorial = Obj("Panel_Tutorial", canvas, typeof(Panel_Tutorial)).GetComponent<Panel_Tutorial>();
        // The index from Select names the pages from one: the third text becomes "Page3".
        tutorial.pages = new[] { "Stick: aim", "Right or Space: fly", "Pop balloons, catch stars" }
            .Select((text, i) => T("Page" + (i + 1), tutorial.transform, text).gameObject).ToArray();
        tutorial.button_Next = Add<Button>("button_Next", tutorial.transform);
        tutorial.image_Next = tutorial.button_Next.gameObject.AddComponent<Image>();
        tutorial.image_Next.sprite = new Sprite("next");

        Obj("HUD", null, typeof(CharacterHUD));
        // The control objects have no components. Only their names matter, for ETCInput and Show.
        foreach (var control in Controls)
            Obj(control, null);

        return Context(scene, true);
    }

    public static void Demo()
    {
        Host.Reset();
        Host.BeginScene();
        Obj("Demo", null, typeof(Demo));
        Obj("Observer", null, typeof(TestObserver));
    }

    public static void Test()
    {
        Host.Reset();
        Host.BeginScene();
        Obj("Test", null, typeof(Test));
    }

    static SceneContext Context(GameObject scene, bool game)
    {
        var context = scene.GetComponent<SceneContext>();
        // Takes every MonoInstaller on the scene object: LobbyInstaller for the lobby, or
        // GameInstaller and PropInstaller for the game.
        context.Installers.AddRange(scene.GetComponents<MonoInstaller>());
        // Assets receives the game flag so that only the game scene gets Model_Game_Installer.
        context.ScriptableObjectInstallers.AddRange(Assets(game));
        return context;
    }

    static List<ScriptableObjectInstaller> Assets(bool game)
    {
        var sprites = ScriptableObject.CreateInstance<Model_Sprite_Installer>();
        // Four avatars with four frames each make 16 character sprites.
        sprites.characterAtlas = Atlas(Avatars.SelectMany(a => new[] { a + "_0", a + "_1", a + "_2", a + "_3" }));
        sprites.propAtlas = Atlas(new[] { "star_0", "star_1", "balloon_0" });
        sprites.avatarAtlas = Atlas(Avatars);
        var inventory = ScriptableObject.CreateInstance<Model_Inventory_Installer>();
        // Every avatar costs 100. ToArray gives the inventory its own copy of the Avatars array.
        inventory.settings = new Model_Inventory_Installer.Settings { price = 100, inventory_Avatars = Avatars.ToArray() };
        var list = new List<ScriptableObjectInstaller>
        {
            ScriptableObject.CreateInstance<Project_Installer>(),
            ScriptableObject.CreateInstance<Model_Global_Installer>(),
            sprites,
            inventory,
        };
        if (game)
            list.Add(ScriptableObject.CreateInstance<Model_Game_Installer>());
        return list;
    }

    /// <summary>
    /// Each name becomes a new Sprite, so every call produces separate sprite objects.
    /// </summary>
    static SpriteAtlas Atlas(IEnumerable<string> names) => new SpriteAtlas(names.Select(n => new Sprite(n)).ToArray());

    static GameObject MainCamera()
    {
        var camera = Obj("Main Camera", null, typeof(Camera));
        // The tag marks this camera as the main camera.
        camera.tag = "MainCamera";
        return camera;
    }

    static AudioPlayer Music(string clip)
    {
        var player = Obj("MusicPlayer", null, typeof(AudioSource), typeof(AudioPlayer));
        // The music player holds exactly one clip, named after the argument.
        player.GetComponent<AudioPlayer>().clips = new[] { new AudioClip(clip) };
        return player.GetComponent<AudioPlayer>();
    }

    static AudioPlayer Sound()
    {
        var player = Obj("SoundPlayer", null, typeof(AudioSource), typeof(AudioPlayer)).GetComponent<AudioPlayer>();
        // Makes one clip per AudioClipEnum name, in the order Enum.GetNames gives, which follows
        // the members' values.
        player.clips = Enum.GetNames(typeof(AudioClipEnum)).Select(n => new AudioClip(n)).ToArray();
        return player;
    }

    static void AudioButton(string name, Transform parent, AudioPlayers type, string sprite)
    {
        // The Image starts with the "_on" sprite and the SpriteSwapper holds the "_off" one. The
        // button's click calls AudioButton.Toggle.
        var go = Obj(name, parent, typeof(Button), typeof(Image), typeof(SpriteSwapper), typeof(AudioButton));
        go.GetComponent<Image>().sprite = new Sprite(sprite + "_on");
        go.GetComponent<SpriteSwapper>().sp_Swap = new Sprite(sprite + "_off");
        var button = go.GetComponent<AudioButton>();
        button.audioType = type;
        go.GetComponent<Button>().onClick.AddListener(button.Toggle);
    }

    static GameObject Character<C>(string name, bool facingRight) where C : CharacterBase
    {
        // The Rigidbody2D and the character component sit on the root. Sprites, colliders and
        // texts hang below it.
        var go = Obj(name, null, typeof(Rigidbody2D), typeof(C));
        var c = go.GetComponent<C>();
        c.isFacingRight = facingRight;
        c.rotateSpeed = 90f;
        c.velocityScale = 8f;
        c.rb = go.GetComponent<Rigidbody2D>();

        var body = Sprite("Body", go.transform, "bird_0", Vector3.zero).gameObject;
        body.layer = (int)Layer.Character;
        c.tran_body = body.transform;
        c.anim_body = body.AddComponent<SpriteAnimator>();
        c.anim_body.interval = 0.2f;
        c.anim_body.loopTime = 1f;
        c.coll_body = body.AddComponent<CircleCollider2D>();

        // i = 0 gives x = −0.5 and i = 1 gives x = 0.5, both at y = 1. These are trigger circles
        // on the Balloon layer.
        c.balloons = new CharacterBalloon[2];
        for (int i = 0; i < c.balloons.Length; i++)
        {
            var balloon = Sprite("Balloon_" + (i + 1), go.transform, "balloon", new Vector3(i - 0.5f, 1f, 0f)).gameObject;
            balloon.layer = (int)Layer.Balloon;
            balloon.AddComponent<CircleCollider2D>().isTrigger = true;
            c.balloons[i] = balloon.AddComponent<CharacterBalloon>();
            c.balloons[i].sp_bang = new Sprite("bang");
        }

        c.text_Name = T("text_Name", go.transform, "");
        c.text_Score = T("text_Score", go.transform, "0");
        c.text_DeltaScore = T("text_DeltaScore", go.transform, "");
        c.icon_First = I("icon_First", go.transform, "first");
        c.icon_Dizzy = I("icon_Dizzy", go.transform, "dizzy");
        c.icon_Shield = I("icon_Shield", go.transform, "shield");
        // The status icons exist from the start but begin inactive.
        c.icon_First.gameObject.SetActive(false);
        c.icon_Dizzy.gameObject.SetActive(false);
        c.icon_Shield.gameObject.SetActive(false);
        // Prefab marks the whole tree as an asset and removes it from the scene. It is then never
        // woken, and only its clones take part in the game.
        Host.Prefab(go);
        return go;
    }

    static GameObject StarPrefab()
    {
        var go = Sprite("Star", null, "star_0", Vector3.zero).gameObject;
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Star>();
        go.tag = "Star";
        go.layer = (int)Layer.Prop;
        Host.Prefab(go);
        return go;
    }

    static GameObject BalloonPrefab()
    {
        var go = Sprite("Balloon", null, "balloon_0", Vector3.zero).gameObject;
        go.AddComponent<Balloon>();
        var pickup = Obj("Pickup", go.transform, typeof(CircleCollider2D));
        // The collider and the "Ballon" tag are on the Pickup child, not on the balloon root.
        pickup.tag = "Ballon";
        pickup.layer = (int)Layer.Prop;
        Host.Prefab(go);
        return go;
    }

    /// <summary>
    /// The components are passed to the GameObject constructor, so they exist before the object is
    /// parented.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // With worldPositionStays false the child keeps its local values; a null parent leaves the
        // object at the root.
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static C Add<C>(string name, Transform parent) where C : Component => Obj(name, parent, typeof(C)).GetComponent<C>();

    static Text T(string name, Transform parent, string text)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image I(string name, Transform parent, string sprite)
    {
        var image = Add<Image>(name, parent);
        // A null name gives an image with no sprite rather than a sprite named null.
        image.sprite = sprite == null ? null : new Sprite(sprite);
        return image;
    }

    static SpriteRenderer Sprite(string name, Transform parent, string sprite, Vector3 position)
    {
        var renderer = Add<SpriteRenderer>(name, parent);
        renderer.sprite = new Sprite(sprite);
        // The position is set after parenting, so it is a world position. For children of a prefab
        // root at the origin it equals the local position.
        renderer.transform.position = position;
        return renderer;
    }
}
