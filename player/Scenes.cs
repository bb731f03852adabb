// The scenes, composed from the game's scripts as the editor's scene files would compose them: each
// public field that a script reads is wired, and each button is wired to its handler as NGUI's
// onClick is. Art and sounds are blank placeholders with names.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene is an Action that builds its objects straight into Engine.objects, after LoadScene
/// has removed the last scene's objects except those kept by DontDestroyOnLoad. The new scripts
/// wake on the next frame.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // The keys are the names that Application.LoadLevel and the player's scene command use; a
        // name not here makes LoadScene's lookup throw.
        Engine.scenes["loading"] = Loading;
        Engine.scenes["mainFM"] = MainFM;
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["miverix_playGame"] = PlayGame;
        Engine.scenes["miverixSuccess_fail"] = SuccessFail;
        Engine.scenes["Example"] = () => Obj("Example").AddComponent<Example>();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y end up relative to the parent. In the
    /// other order, the parent setter would keep the world position instead.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        // An inactive object stays in the scene, but its scripts get no Awake, Start or messages
        // until it and its parents are active.
        o.SetActive(active);
        return o;
    }

    static UILabel Label(string name, string text, GameObject parent = null, bool active = true)
    {
        UILabel label = Obj(name, parent, active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static GameObject Button(string name, EventDelegate.Callback handler, GameObject parent = null, string sprite = null)
    {
        GameObject o = Obj(name, parent);
        UIButton button = o.AddComponent<UIButton>();
        button.normalSprite = sprite;
        // A button with no handler has an empty onClick, which the click command can never find.
        if (handler != null) EventDelegate.Add(button.onClick, handler);
        return o;
    }

    static GameObject WithCollider(GameObject o)
    {
        // The BoxCollider lets a script switch the button off, because the click command skips
        // buttons whose collider is disabled.
        o.AddComponent<BoxCollider>();
        return o;
    }

    static T Named<T>(string name) where T : Object, new()
    {
        // This is not a GameObject, so nothing joins the scene; the name is its only content, and
        // a playing AudioSource prints it.
        return new T { name = name };
    }

    static void Loading()
    {
        loading script = Obj("loading").AddComponent<loading>();
        GameObject music = Obj("music_prefab");
        soundControl sound = music.AddComponent<soundControl>();
        sound.menu_background = Named<AudioClip>("menu_background");
        sound.chaqiu = Named<AudioClip>("chaqiu");
        sound.successClip = Named<AudioClip>("success");
        sound.loseClip = Named<AudioClip>("lose");
        sound.colliderClip = Named<AudioClip>("collider");
        music.AddComponent<UmengManager>();
        // The components go on before Prefab takes music out of the scene. It therefore runs no
        // scripts itself, and each Instantiate copy carries soundControl, UmengManager and the
        // clips.
        script.music_prefab = Engine.Prefab(music);
        script.gplogo = Obj("gplogo");
        // gpLogoend runs when the gplogo fade reaches its end, after one second with the default
        // duration. logo is wired the same way, but it starts hidden, so its fade waits until it
        // is shown.
        EventDelegate.Add(script.gplogo.AddComponent<TweenAlpha>().onFinished, script.gpLogoend);
        script.logo = Obj("logo", null, false);
        EventDelegate.Add(script.logo.AddComponent<TweenAlpha>().onFinished, script.loogend);
    }

    static void MainFM()
    {
        UI_animation ui = Obj("UI_animation").AddComponent<UI_animation>();
        ui._camera = Obj("Camera");
        ui._UI = new UIAtlas();
        // The buttons below hang on panels by index into this array (0 start, 1 win, 2 dead, 3
        // tips, 4 no life, 5 no network); only start is shown at first.
        GameObject[] panels = ui.mainStatue = new[] { Obj("start"), Obj("win", null, false), Obj("dead", null, false),
            Obj("tips", null, false), Obj("no life", null, false), Obj("no network", null, false) };
        ui.label_Life = Label("label_Life", "");
        ui.btn_music = Button("btn_music", ui.musicControl);
        ui.btnCloseADS = WithCollider(Button("btnCloseADS", ui.btn_closeADS));
        Button("select", ui.btn_SelectLevel);
        Button("rate", ui.btn_Rate);
        Button("facebook", ui.btn_facebook);
        Button("games", ui.startGame);
        Button("play", ui.btn_play, panels[0]);
        ui.label_levelID = Label("label_levelID", "", panels[1]);
        Button("next", ui.btn_play, panels[1]);
        Button("retry", ui.btn_play, panels[2]);
        Button("skip", ui.btn_SkipLevel, panels[2]);
        ui._strings = Label("highest", "", panels[3]);
        Button("close", ui.btn_CloseTips, panels[3]);
        Button("video", ui.btn_showVideoAD, panels[4]);
        Button("close", ui.btn_closeShowVideoAD, panels[4]);
        Button("quit", ui.closeNetworkAndQuitGame, panels[5]);
        // The select panel waits at y -10 with its slide disabled; once enabled, the tween brings
        // it to the origin in 0.3 s.
        ui.selectSence = Obj("selectSence", null, true, 0, -10);
        TweenPosition slide = ui.selectSence.AddComponent<TweenPosition>();
        slide.from = new Vector3(0, -10, 0);
        slide.to = Vector3.zero;
        slide.duration = 0.3f;
        slide.enabled = false;
        // The level field starts at "1" and is active along with its panel, so the type command
        // finds it in this scene.
        ui.chooseLevelID = Label("chooseLevelID", "1", ui.selectSence);
        Button("ok", ui.btn_SelectLevelOK, ui.selectSence);
        Button("close", ui.close_SelectLevel, ui.selectSence);
    }

    static void MainMenu()
    {
        select_Game select = Obj("select_Game").AddComponent<select_Game>();
        // Only slot1 calls a handler; slot2 and slot3 have sprites but an empty onClick.
        select._position = new[] { Button("slot1", select.click_btn_miverix, null, "dgq_1"), Button("slot2", null, null, "dgq_2s"), Button("slot3", null, null, "dgq_3s") };
        select._barkground = new[] { Obj("background1"), Obj("background2", null, false), Obj("background3", null, false) };
        select._levelID = new[] { Label("levelID1", "").gameObject, Label("levelID2", "", null, false).gameObject, Label("levelID3", "", null, false).gameObject };
        Button("back", select.btn_back);
        GameObject ring = Obj("cirle", null, true, 0, -15);
        ring.tag = "cirle";
        ring.AddComponent<UI_rotation>();
        Obj("qiu", null, true, 0, -11).AddComponent<UI_bottom>();
    }

    static void PlayGame()
    {
        miverix_playgame game = Obj("miverix_playgame").AddComponent<miverix_playgame>();
        GameObject bigBall = game.parentBall = Obj("bigBall");
        bigBall.tag = "bigBall";
        // The Rigidbody2D makes bigBall a body, so circles on or under it never trigger each
        // other. They can still trigger circles that have no body or another body.
        bigBall.AddComponent<Rigidbody2D>();
        miverix_bigBallControl control = bigBall.AddComponent<miverix_bigBallControl>();
        control.UIBigBall = Obj("UIBigBall");
        control.UIBigBall.AddComponent<UISprite>().spriteName = "yx_1";
        TweenPosition drop = control.UIBigBall.AddComponent<TweenPosition>();
        drop.to = new Vector3(0, -10, 0);
        drop.enabled = false;
        control.parentImage = Obj("parentImage");
        control.parentImage.AddComponent<UISprite>().spriteName = "yx_2";
        GameObject camera = game._camera = Obj("Main Camera");
        // The MainCamera tag lets Camera.main find this object, and GLline here gets OnPostRender
        // every frame.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<GLline>();
        game.Llevel = Label("Llevel", "");
        game.Ltime = Label("Ltime", "60", null, false);
        game.images = Enumerable.Range(1, 7).Select(i => Named<Sprite>("ball" + i)).ToArray();
        game.ui_Tips = Obj("ui_Tips", null, false);
        Button("close", game.btn_closeTips, game.ui_Tips);

        GameObject outBall = Obj("outball");
        outBall.AddComponent<miverix_smallBall>();
        CircleCollider2D outCircle = outBall.AddComponent<CircleCollider2D>();
        outCircle.radius = 0.3f;
        // The out ball's circle starts disabled, so its copies join Collide only after a script
        // enables it; the in ball's circle below is on from the start.
        outCircle.enabled = false;
        Obj("blackCircle", outBall).AddComponent<SpriteRenderer>();
        GameObject number = Obj("label", outBall);
        number.AddComponent<TextMesh>();
        number.AddComponent<MeshRenderer>();
        number.AddComponent<localRotation>();
        // Prefab takes the children out of the scene too, so blackCircle and label exist only in
        // copies.
        game.outballprefabs = Engine.Prefab(outBall);

        GameObject inBall = Obj("inball");
        inBall.tag = "inBall";
        inBall.AddComponent<miverix_smallBall>();
        inBall.AddComponent<CircleCollider2D>().radius = 0.3f;
        Obj("image", inBall).AddComponent<SpriteRenderer>();
        game.inballprefabs = Engine.Prefab(inBall);
    }

    static void SuccessFail()
    {
        mainMenu menu = Obj("mainMenu").AddComponent<mainMenu>();
        // All four panels start hidden, and buttons attach by index: 0 success, 1 fail, 2 choose
        // level, 3 tips.
        GameObject[] panels = menu.ui_panel = new[] { Obj("success", null, false), Obj("fail", null, false), Obj("choose level", null, false), Obj("tips", null, false) };
        menu.btn_music_success = Button("music", menu.musicControl, panels[0]);
        menu.btn_music_fail = Button("music", menu.musicControl, panels[1]);
        menu.btnCloseADS = new[] { WithCollider(Button("closeADS", menu.btn_closeADS, panels[0])), WithCollider(Button("closeADS", menu.btn_closeADS, panels[1])) };
        menu.label_levelID = Label("label_levelID", "", panels[0]).gameObject;
        // Only success and fail get play and choose; skip goes on the fail panel alone.
        foreach (GameObject panel in panels.Take(2))
        {
            Button("play", menu.miverix_play, panel);
            Button("choose", menu.chooseLevel, panel);
        }
        Button("skip", menu.miverix_skipLevel, panels[1]);
        menu.chooseLevelID = Label("chooseLevelID", "1", panels[2]).gameObject;
        Button("ok", menu.chooseLevel_ok, panels[2]);
        Button("cancel", menu.chooseLevel_cancel, panels[2]);
        menu._strings = Label("highest", "", panels[3]);
        Button("close", menu.btn_closeTips, panels[3]);
        // back, facebook and rate sit at the root, so they stay clickable while every panel is
        // hidden.
        Button("back", menu.btn_Back);
        Button("facebook", menu.btn_facebook);
        Button("rate", menu.btn_Rate);
    }
}
