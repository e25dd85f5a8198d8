// The scenes that Unity would load from its scene files, which are not written here: each builder
// makes the objects with the game's own classes and sets their fields as the inspector would.
// Sprites, clips and controllers are blank named placeholders.
using System.IO;
using FlyingWormConsole3;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Reset clears every scene, so Game.Start registers them again each time before
    /// loading. Engine.LoadScene runs these builders.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("MenuScene", BuildMenu);
        Engine.AddScene("GameScene", BuildGame);
    }

    static void BuildMenu()
    {
        // Only the first three buttons are kept in fields on the menu script; the quit button is
        // reached only through its listener.
        ButtonScript menu = Make("Menu").AddComponent<ButtonScript>();
        menu.btn1 = MakeButton("Button1", "Wurst");
        menu.btn2 = MakeButton("Button2", "Veggie");
        menu.btn3 = MakeButton("Button3", "Credits");
        Button quit = MakeButton("Button4", "Quit");
        // SceneLoadData is an object of its own. The tests show that the label clicked here still
        // decides the starting mood after GameScene loads.
        menu.sceneLoadData = Make("SceneLoadData").AddComponent<SceneLoadData>();
        // The tests show the third button cycling through these three strings and wrapping back to
        // "Credits".
        menu.credits = new[] { "Credits", "Code: the ghost team", "Art: the ghost team" };
        menu.btn1.onClick.AddListener(menu.OnFirstButtonPressed);
        menu.btn2.onClick.AddListener(menu.OnSecondButtonPressed);
        menu.btn3.onClick.AddListener(menu.ThirdButtonPressed);
        quit.onClick.AddListener(menu.FourthButtonPressed);
    }

    static void BuildGame()
    {
        Make("Camera").AddComponent<Camera>();

        GameObject manager = Make("DestabilizerManager");
        // This is added first because AddComponent calls Awake at once, so the manager's Awake can
        // see only components added before it.
        manager.AddComponent<AudioSource>();
        DestabilizerManager mood = manager.AddComponent<DestabilizerManager>();
        // The tests set flakyness to 100 and then see a change at each throw, about every 5
        // seconds.
        mood.flakyness = 30;
        mood.numberOfStates = 2;
        mood.diceThrowIntervall = 5;
        mood.clipDOWNtoUP = Placeholder<AudioClip>("mood_up");
        mood.clipUPtoDOWN = Placeholder<AudioClip>("mood_down");

        GameObject gui = Make("DialogGui");
        DialogGui dialogGui = gui.AddComponent<DialogGui>();
        dialogGui.textarea = Make("Textarea", gui).AddComponent<TextMeshProUGUI>();
        // The text area stays hidden until a dialog shows it.
        dialogGui.textarea.gameObject.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            // Three blank answer buttons under DialogGui start hidden. Dialogs fill in their
            // labels, and Game.Click finds them by those labels.
            MakeButton("Answer" + i, "", gui).gameObject.SetActive(false);
        }
        GameObject quitDialog = Make("QuitDialog", gui);
        // The quit dialog needs no key and awards none. The test that clicks its "yes" sees the
        // game quit.
        AddStage(quitDialog, "quit.json", "", "");
        quitDialog.AddComponent<DialogGameObject>();

        GameObject player = Make("Player");
        PlayerCharacter playerCharacter = player.AddComponent<PlayerCharacter>();
        // The tests show that holding key_stage_2 opens the end dialog about six seconds later.
        playerCharacter.winningConditionKeys = new[] { "key_stage_2" };
        playerCharacter.endDialogObject = quitDialog;
        playerCharacter.audioClip = Placeholder<AudioClip>("pickup");
        player.AddComponent<AudioSource>().clip = Placeholder<AudioClip>("steps");
        // In the tests, mood 0 covers 0.4 of the distance that mood 1 covers.
        player.AddComponent<MovePlayer>().movementStrength = 10;
        // This is a 1 by 1 box around the player's position, which starts at the origin.
        player.AddComponent<Collider2D>();
        MoveAnimToggler moveLooks = player.AddComponent<MoveAnimToggler>();
        moveLooks.standingObject = Look("PlayerStanding", player);
        moveLooks.movingObject = Look("PlayerMoving", player);
        // The player starts out with the standing look shown and the moving look hidden.
        moveLooks.movingObject.SetActive(false);
        // The tests show this child turned 90 degrees around the z axis after a step to the right.
        player.AddComponent<MoveDirectionRotator>().objectToRotate = Make("PlayerFacing", player);

        GameObject ghost = Make("Ghost");
        // With two 1 by 1 boxes, the player overlaps the ghost once its y passes 3.
        ghost.transform.position = new Vector3(0, 4);
        AddStage(ghost, "ghost_stage1.json", "", "key_stage_1");
        // The stages chain: clearing the first awards key_stage_1, which the second needs, and the
        // second awards the winning key.
        AddStage(ghost, "ghost_stage2.json", "key_stage_1", "key_stage_2");
        ghost.AddComponent<Collider2D>();
        ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<Animator>();
        AnimDestabilizer ghostMood = ghost.AddComponent<AnimDestabilizer>();
        // Entries are indexed by mood: 0 is sad and 1 is happy, as World reads them in the tests.
        ghostMood.sprites = new[] { Placeholder<Sprite>("ghost_sad"), Placeholder<Sprite>("ghost_happy") };
        ghostMood.animControllers = new[] { Placeholder<RuntimeAnimatorController>("ghost_sad"), Placeholder<RuntimeAnimatorController>("ghost_happy") };
        ghost.AddComponent<AudioSource>().clip = Placeholder<AudioClip>("ghost_voice");
        AnimToggler talkLooks = ghost.AddComponent<AnimToggler>();
        talkLooks.standingObject = Look("GhostStanding", ghost);
        talkLooks.talkingObject = Look("GhostTalking", ghost);
        talkLooks.talkingObject.SetActive(false);
        DialogGameObject ghostDialog = ghost.AddComponent<DialogGameObject>();
        ghostDialog.animToggler = talkLooks;
        ghostDialog.dialogColor = new Color(0.6f, 0.8f, 1f);

        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<SpriteDestabilizer>().sprites = new[] { Placeholder<Sprite>("gloomy_room"), Placeholder<Sprite>("sunny_room") };
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        AudioDestabilizer musicMood = music.AddComponent<AudioDestabilizer>();
        musicMood.clips = new[] { Placeholder<AudioClip>("sad_music"), Placeholder<AudioClip>("happy_music") };
        musicMood.playOnDestabilize = true;
        GameObject lamp = Make("Lamp");
        lamp.AddComponent<Light>();
        // The lamp is off in mood 0 and on in mood 1; the filter is the other way round.
        lamp.AddComponent<LightDestabilizer>().stateMap = new[] { false, true };
        GameObject filter = Make("GloomFilter");
        filter.AddComponent<PostProcessVolume>();
        filter.AddComponent<PpvDestabilizer>().stateMap = new[] { true, false };
        GameObject title = Make("Title");
        title.AddComponent<TextMeshProUGUI>();
        title.AddComponent<TextMeshProTextDestabilizer>().stateMap = new[] { "The house feels cold.", "The house feels warm." };

        GameObject relocator = Make("Relocator");
        // The player overlaps the relocator once its x passes 4.
        relocator.transform.position = new Vector3(5, 0);
        relocator.AddComponent<Collider2D>();
        // Spawn has no parent and stays at the origin, where the tests see the player put back.
        relocator.AddComponent<Relocator>().resetLocation = Make("Spawn");

        // The tests show this server logging that it is disabled.
        Make("ConsoleProRemoteServer").AddComponent<ConsoleProRemoteServer>();
    }

    // A child stands where its parent stands, and follows it.
    static GameObject Make(string name, GameObject parent = null)
    {
        // The constructor registers the object with the engine, so it is part of the scene from
        // this line on.
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
            // The child is moved onto its parent after parenting, so its stored offset is zero.
            made.transform.position = parent.transform.position;
        }
        return made;
    }

    static T Placeholder<T>(string name) where T : Object, new()
    {
        // Each placeholder is an empty asset that carries only a name, so screens and tests can
        // tell them apart.
        return new T { name = name };
    }

    static Button MakeButton(string name, string label, GameObject parent = null)
    {
        GameObject button = Make(name, parent);
        // The label is a child named after the button plus "Label"; Game finds it with
        // GetComponentInChildren.
        Make(name + "Label", button).AddComponent<TextMeshProUGUI>().text = label;
        return button.AddComponent<Button>();
    }

    static GameObject Look(string name, GameObject parent)
    {
        GameObject look = Make(name, parent);
        look.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>(name);
        return look;
    }

    static void AddStage(GameObject owner, string file, string requiredKey, string clearedKey)
    {
        JSONReader stage = owner.AddComponent<JSONReader>();
        // The file is read from a Dialogs folder beside the running program each time the scene is
        // built, and File.ReadAllText throws when it is missing.
        stage.jsonFile = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Dialogs", file)));
        stage.requiredKey = requiredKey;
        stage.clearedKey = clearedKey;
    }
}
