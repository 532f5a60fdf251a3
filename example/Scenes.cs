// The start's scenes, built in code with the Unity stand-in: scene 0 is the game, scene 1 the lane
// variant. Art and sound are blank placeholders named after what they show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The loaded scene's buttons by name: the button's object and what a click on it calls.</summary>
    public static readonly Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject button, Action click)>();

    // In bgNum order, as ObjSpawn reads its arrays.
    static readonly string[] locations = { "city", "china", "jungle", "mars", "mountains" };
    /// <summary>
    /// Two foods per location, and entry i belongs to locations[i], so foods[3] are the mars foods.
    /// </summary>
    static readonly string[][] foods = { new[] { "burger", "hotdog" }, new[] { "dumpling", "noodles" }, new[] { "banana", "coconut" }, new[] { "ration", "tube" }, new[] { "cheese", "apple" } };
    /// <summary>
    /// Each location has one hazard except mars, which has two. The first mars hazard is the rocket
    /// that Build gives rocketRotate.
    /// </summary>
    static readonly string[][] hazards = { new[] { "tyre" }, new[] { "firecracker" }, new[] { "snake" }, new[] { "rocket", "meteor" }, new[] { "rock" } };

    public static void Register()
    {
        // Clearing first keeps a second call from adding the builders again. The list index is the
        // scene number, which is passed on to Build.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(() => Build(0));
        SceneManager.scenes.Add(() => Build(1));
    }

    static void Build(int scene)
    {
        buttons.Clear();
        GameObject[][] food = new GameObject[5][], noFood = new GameObject[5][];
        for (int i = 0; i < 5; i++)
        {
            // The piece's half-height comes from the length of its name. "burger" has six letters
            // and gets 0.4, a box 0.8 tall. "noodles" has seven and gets 0.3, a box 0.6 tall.
            // Hazards pass 0 and get no foodSize.
            food[i] = Array.ConvertAll(foods[i], name => Falling(name, "food", name.Length % 2 == 0 ? 0.4f : 0.3f));
            noFood[i] = Array.ConvertAll(hazards[i], name => Falling(name, "noFood", 0));
        }
        // Index 3 is mars and its first hazard is "rocket", the only prefab given rocketRotate.
        noFood[3][0].AddComponent<rocketRotate>();

        // The MainCamera tag lets Camera.main find this object. ObjSpawn sits on the camera and
        // receives every location's arrays below.
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(ObjSpawn)) { tag = "MainCamera" };
        ObjSpawn spawn = camera.GetComponent<ObjSpawn>();
        spawn.cityFood = food[0];
        spawn.chinaFood = food[1];
        spawn.jungleFood = food[2];
        spawn.marsFood = food[3];
        spawn.mountainsFood = food[4];
        spawn.cityNoFood = noFood[0];
        spawn.ChinaNoFood = noFood[1];
        spawn.jungleNoFood = noFood[2];
        spawn.marsNoFood = noFood[3];
        spawn.mountainsNoFood = noFood[4];

        // The pad is tagged Player and is the only object in this build given a Rigidbody2D.
        // gravityScale 0 keeps it from falling. Its localScale of 2.4 by 0.4 sets its size,
        // centred at y -8.
        GameObject pad = new GameObject("pad", typeof(SpriteRenderer), typeof(AudioSource), typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(Player)) { tag = "Player" };
        pad.transform.position = new Vector3(0, -8, 0);
        pad.transform.localScale = new Vector3(2.4f, 0.4f, 1);
        pad.GetComponent<Rigidbody2D>().gravityScale = 0;
        Make("padBase", pad.transform);
        // A world y of -7.4 puts the stack point 0.6 above the pad's centre. Make first places it
        // on the pad, then this setter moves it.
        Make("stackPoint", pad.transform).transform.position = new Vector3(0, -7.4f, 0);

        GameObject canvas = new GameObject("canvas", typeof(AudioSource), typeof(MenuUI), typeof(bgChange));
        Image background = Add<Image>("background", canvas.transform);
        GameObject menu = Make("menu", canvas.transform);
        MenuUI menuUI = canvas.GetComponent<MenuUI>();
        menuUI.menuBestScoretext = Add<Text>("bestScore", menu.transform);
        menuUI.levelNums = new[] { Add<Text>("levelNow", menu.transform), Add<Text>("levelNext", menu.transform) };
        // Named keeps the given order, so index 0 is the off sprite and 1 the on sprite. The
        // indicator and loader sprites follow the same order.
        menuUI.soundSprites = Named<Sprite>("", "soundOff", "soundOn");
        menuUI.soundBut = Make("sound", menu.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        bgChange bg = canvas.GetComponent<bgChange>();
        bg.missionText = Add<Text>("mission", menu.transform);
        bg.tapToPlayText = Add<Text>("tapToPlay", menu.transform);
        bg.player = pad;
        bg.tutor = Make("tutor", menu.transform);
        bg.lockImg = Make("lock", menu.transform);
        bg.mainBG = background;
        // These arrays follow locations: background sprite "city", pad sprite "cityPad", music
        // "cityMusic" and so on.
        bg.backgrounds = Named<Sprite>("", locations);
        bg.spazes = Named<Sprite>("Pad", locations);
        bg.changeButs = new[] { Add<Image>("left", menu.transform), Add<Image>("right", menu.transform) };
        bg.bgClips = Named<AudioClip>("Music", locations);

        GameObject game = Make("game", canvas.transform);
        // The game panel starts inactive, so GameObject.Find, show and button clicks all skip
        // everything under it.
        game.SetActive(false);
        Player player = pad.GetComponent<Player>();
        player.bgChange = bg;
        player.levelText = Add<Text>("level", game.transform);
        player.indicator = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            player.indicator[i] = Add<Image>("indicator" + i, game.transform);
        }
        player.indColor = Named<Sprite>("", "indicatorOff", "indicatorOn");
        player.levelUpPan = Make("levelUp", game.transform, typeof(Animation));
        Add<Text>("levelUpNumber", player.levelUpPan.transform);
        player.levelUpPan.SetActive(false);
        player.LosePan = Make("lose", game.transform, typeof(Animation));
        // The first two scores sit on the lose panel and show only with it. The third sits on the
        // game panel.
        player.scores = new[] { Add<Text>("score", player.LosePan.transform), Add<Text>("best", player.LosePan.transform), Add<Text>("runScore", game.transform) };
        player.loseAnims = Array.ConvertAll(new[] { "loseScoreAnim", "bestBlueAnim", "bestYellowAnim", "loseLevelAnim" }, name => Make(name, player.LosePan.transform, typeof(Animation)));
        Array.ForEach(player.loseAnims, anim => anim.SetActive(false));
        player.LosePan.SetActive(false);
        player.newLocText = Make("newLocation", game.transform);
        player.newLocText.SetActive(false);
        player.onSpazFood = Make("onSpazFood", game.transform);

        // The reward panel hangs from the canvas, not from the game panel, so it stays visible
        // while the game panel is hidden.
        player.rewardPan = Make("reward", canvas.transform, typeof(Animation), typeof(noThanksScript));
        noThanksScript reward = player.rewardPan.GetComponent<noThanksScript>();
        player.noThanksScript = reward;
        reward.Player = player;
        reward.loaderImg = new Image[9];
        for (int i = 0; i < 9; i++)
        {
            reward.loaderImg[i] = Add<Image>("loader" + i, player.rewardPan.transform);
        }
        reward.loaderColor = Named<Sprite>("", "loaderOff", "loaderOn");
        player.rewardLevelText = Add<Text>("rewardLevel", player.rewardPan.transform);
        player.rewardPan.SetActive(false);

        // Prefab takes these out of the scene list, so they get no Update or trigger until
        // Instantiate copies them. destroyTime 1 is set on the prefab and carried into each clone.
        player.part = Engine.Prefab(new GameObject("bubbles", typeof(crossDestroy)));
        player.part.GetComponent<crossDestroy>().destroyTime = 1;
        player.cross = Engine.Prefab(new GameObject("cross", typeof(crossDestroy)));
        player.cross.GetComponent<crossDestroy>().destroyTime = 1;
        // The praise prefab is kept through its TextMesh, so instantiating it returns the clone's
        // TextMesh, found at the same component index.
        player.winText = Engine.Prefab(new GameObject("praise", typeof(TextMesh), typeof(MeshRenderer), typeof(winTextLayer), typeof(crossDestroy))).GetComponent<TextMesh>();
        player.winText.GetComponent<crossDestroy>().destroyTime = 1;
        player.partMat = new Material { name = "partMat" };
        player.puzirs = Named<Texture>("", "bubble0", "bubble1", "bubble2");
        player.foodObjects = new List<GameObject>();
        player.clips = Named<AudioClip>("", "catch", "hit", "levelUp");

        playTap tap = new GameObject("play", typeof(AudioSource), typeof(playTap)).GetComponent<playTap>();
        tap.tapYoPlayText = bg.tapToPlayText;
        tap.bgChange = bg;
        bg.playTap = tap;
        tap.tutorPanel = Make("tutorial", canvas.transform);
        tap.tutorPanel.SetActive(false);
        tap.menuPanel = new[] { menu };
        tap.gamePanels = new[] { game };
        GameUI ui = new GameObject("ui", typeof(GameUI)).GetComponent<GameUI>();
        ui.playTap = tap;

        // These names are what the click command takes. Each click is refused while its object is
        // hidden, so tryagain works only while the lose panel shows and video only while the
        // reward panel does.
        Button("sound", menuUI.soundBut.gameObject, menuUI.soundSet);
        Button("left", bg.changeButs[0].gameObject, () => bg.changeBG(-1));
        Button("right", bg.changeButs[1].gameObject, () => bg.changeBG(1));
        Button("reset", Make("reset", menu.transform), ui.DeleteKeys);
        Button("scene0", Make("scene0", menu.transform), ui.load1);
        Button("scene1", Make("scene1", menu.transform), ui.load2);
        // The lambda captures this build's scene number, so try-again passes 0 in the game and 1
        // in the lane variant.
        Button("tryagain", Make("tryagain", player.LosePan.transform), () => ui.TryAgainBut(scene));
        Button("video", Make("video", player.rewardPan.transform), reward.RewardVideoBut);

        // Scene 0 gets the drag object, which holds the pad, and stops here. Scene 1 gets lanes
        // and a second spawner instead.
        if (scene == 0)
        {
            new GameObject("drag", typeof(PlayerMove)).GetComponent<PlayerMove>().Player = pad.transform;
            return;
        }
        movePlayer lanes = new GameObject("lanes", typeof(movePlayer)).GetComponent<movePlayer>();
        lanes.Player = pad.transform;
        lanes.moveSpeed = 10;
        GameObject points = new GameObject("movePoints");
        lanes.movePoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            lanes.movePoints[i] = Make("lane" + i, points.transform).transform;
            // The three lane points sit at x -3, 0 and 3, on the pad's line at y -8.
            lanes.movePoints[i].position = new Vector3(3 * i - 3, -8, 0);
        }
        spawnObj laneSpawn = camera.AddComponent<spawnObj>();
        // The lane spawner gets only the city food and hazards.
        laneSpawn.objects = food[0];
        laneSpawn.noFood = noFood[0];
    }

    /// <summary>A falling prefab, its box as wide as a unit and, for food, twice its half-height tall.</summary>
    static GameObject Falling(string name, string tag, float size)
    {
        // The sprite carries the prefab's name so that show can print it.
        GameObject made = new GameObject(name, typeof(SpriteRenderer), typeof(objFallDown)) { tag = tag };
        made.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        if (size > 0)
        {
            made.AddComponent<foodSize>().size = size;
            made.transform.localScale = new Vector3(1, 2 * size, 1);
        }
        return Engine.Prefab(made);
    }

    /// <summary>An object at its parent's position.</summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // The constructor adds the components before the parent is set. Setting parent keeps the
        // world position, so localPosition is reset afterwards to put the object on its parent.
        GameObject made = new GameObject(name, components);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3();
        return made;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    static T[] Named<T>(string suffix, params string[] names) where T : UnityEngine.Object, new()
    {
        return Array.ConvertAll(names, name => new T { name = name + suffix });
    }

    static void Button(string name, GameObject button, Action click)
    {
        // A repeated name replaces the earlier entry rather than throwing.
        buttons[name] = (button, click);
    }
}
