/*
 * Plays the example through Game.Command, as a typed session would. Each test starts from
 * Game.Start, which resets the static engine and loads the menu, and most then click a menu label
 * to load GameScene. The tests then run commands and read back the screen, the components or the
 * World summary. Play fails the test on any usage or no-button reply, and all timings count
 * 0.05-second frames.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void MenuLabelPicksTheStartingMoodAcrossTheLoad()
    {
        StartGame("Wurst");
        Assert.Equal(0, Get<DestabilizerManager>().GetCurrentMood());
        StartGame("Veggie");
        Assert.Equal(1, Get<DestabilizerManager>().GetCurrentMood());
        // Staying in the menu for 6 seconds does not bring the first dice throw forward: 4 seconds
        // after the load, with every throw a change, the mood is still 0.
        Game.Start();
        Play("wait 6", "click Wurst");
        Get<DestabilizerManager>().flakyness = 100;
        Play("wait 4");
        Assert.Equal(0, Get<DestabilizerManager>().GetCurrentMood());
        Assert.Equal("gloomy_room ghost_sad ghost_sad sad_music off on The house feels cold.", World());
    }

    [Fact]
    public void MenuCreditsWrapAndTheQuitButtonQuits()
    {
        Game.Start();
        // Each click uses the label the third button shows now: Credits, then the two names, then
        // back to "Credits", so the list wraps.
        Play("click Credits", "click Code: the ghost team", "click Art: the ghost team");
        Assert.Equal("Credits", Find("Button3Label").GetComponent<TextMeshProUGUI>().text);
        Assert.False(Engine.QuitRequested);
        Play("click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void DiceChangeTheMoodAndTheWorldFollowsWithTheChangeSound()
    {
        StartGame("Wurst");
        DestabilizerManager manager = Get<DestabilizerManager>();
        AudioSource changeSound = manager.GetComponent<AudioSource>();
        manager.flakyness = 100;
        // 4.5 seconds is 90 frames, which is before the first throw. One more second passes the
        // 5-second throw, and with two states any change flips 0 to 1.
        Play("wait 4.5");
        Assert.Equal("gloomy_room ghost_sad ghost_sad sad_music off on The house feels cold.", World());
        Play("wait 1");
        Assert.Equal(1, manager.GetCurrentMood());
        Assert.Equal("sunny_room ghost_happy ghost_happy happy_music on off The house feels warm.", World());
        Assert.Equal(("mood_up", 1f), (changeSound.lastOneShot.name, changeSound.pitch));
        Play("wait 5");
        Assert.Equal(0, manager.GetCurrentMood());
        Assert.Equal("gloomy_room ghost_sad ghost_sad sad_music off on The house feels cold.", World());
        Assert.Equal(("mood_down", 2f), (changeSound.lastOneShot.name, changeSound.pitch));
    }

    [Fact]
    public void NoDiceAreThrownWhileThePlayerIsInADialog()
    {
        StartGame("Veggie");
        Get<DestabilizerManager>().flakyness = 100;
        // Twelve frames of W walk the happy player into the ghost's box and open its dialog; seven
        // more seconds would hold at least one throw.
        Play("key W 12", "wait 7");
        Assert.True(Get<PlayerCharacter>().isInDialog);
        Assert.Equal(1, Get<DestabilizerManager>().GetCurrentMood());
    }

    [Fact]
    public void AStateOutsideTheEntriesChangesNothingAndTheSameClipIsNoChange()
    {
        StartGame("Wurst");
        string before = Game.Screen();
        // With numberOfStates 2, state 2 is outside every entry list. Music already plays its
        // state-0 clip, so asking for state 0 again is no change either.
        Assert.All(Engine.Objects.SelectMany(go => go.GetComponents<Destabilizee>()), d => Assert.False(d.SetState(2)));
        Assert.False(Find("Music").GetComponent<AudioDestabilizer>().SetState(0));
        Assert.Equal(before, Game.Screen());
    }

    [Fact]
    public void KeysMoveThePlayerAndMoodZeroMovesItLess()
    {
        StartGame("Veggie");
        // Five frames up in mood 1 move the player more than one unit. Mood 0 later covers 0.4 of
        // that, compared to 4 decimal places.
        Play("key W 5");
        float happy = Player().y;
        Assert.True(happy > 1f);
        Play("key A 5");
        Assert.True(Player().x < -1f);
        Play("key S 10");
        Assert.True(Player().y < happy);
        StartGame("Wurst");
        Play("key W 5");
        Assert.Equal(happy * 0.4f, Player().y, 4);
    }

    [Fact]
    public void ThePlayerStandsStillInADialog()
    {
        StartGame("Veggie");
        Play("key W 12");
        Vector3 talking = Player();
        // Ten frames of D while talking leave the position equal within Vector3's tolerance.
        Play("key D 10");
        Assert.Equal(talking, Player());
    }

    [Fact]
    public void TalkingToTheGhostClearsStageOneAndOpensStageTwo()
    {
        StartGame("Veggie");
        PlayerCharacter pc = Get<PlayerCharacter>();
        Play("key W 12");
        Assert.True(pc.isInDialog);
        Assert.Equal("Hello, visitor! It is so dark in this old house.", Said());
        Assert.Equal(new[] { "Here is a candle.", "Can I help you?", "Goodbye." }, Buttons());
        Play("click Here is a candle.");
        Assert.Equal("You have no candle, silly!", Said());
        Play("click Oh.", "click Can I help you?", "click I will.");
        Assert.Equal(new[] { "candle" }, pc.GetInventoryList());
        Play("click Here is a candle.");
        Assert.Equal("What a warm light! Take this key to the attic.", Said());
        Assert.True(pc.HasKey("key_stage_1"));
        Play("click Thank you.");
        // The answer buttons and text area are hidden again, and inactive buttons are not counted
        // by Buttons.
        Assert.Empty(Buttons());
        Assert.False(Find("Textarea").activeSelf);
        Assert.False(pc.isInDialog);
        // Walking down leaves the ghost's box so that a new overlap can begin. Coming back finds
        // stage two, whose required key_stage_1 the player now has.
        Play("key S 10", "key W 15");
        Assert.Equal("The attic! Did you find my old photo?", Said());
    }

    [Fact]
    public void AMoodChangeRestartsTheDialogAtTheNewMoodsStart()
    {
        StartGame("Veggie");
        Play("key W 12");
        // Clearing the flag lets the dice run while the dialog is still on screen, so the answer
        // is asked of the sad start node.
        Get<PlayerCharacter>().isInDialog = false;
        Get<DestabilizerManager>().flakyness = 100;
        Play("wait 6", "click Here is a candle.");
        Assert.Equal("Leave me alone... unless you bring light.", Said());
    }

    [Fact]
    public void ASuccessorThatNoNodeHasShowsDots()
    {
        Game.Start();
        SceneManager.LoadScene("GameScene");
        // GameScene is built without a menu click, and the ghost's first stage is swapped before
        // any frame runs. The ghost gets a single node whose answer names an id that no node has.
        Find("Ghost").GetComponent<JSONReader>().jsonFile = new TextAsset("{\"dialogs\": [{\"mood\": \"sad\", \"stage\": \"\", \"id\": \"start\", "
            + "\"awarded_key_id\": \"\", \"awarded_item_id\": \"\", \"needed_item_id\": \"\", \"player_talking\": \"Hi\", \"answers\": "
            + "[{\"answer\": \"Go on.\", \"next_id_with_item\": \"lost\", \"next_id_without_item\": \"lost\", \"awarded_item_id\": \"\"}]}]}");
        Play("key W 20", "click Go on.");
        Assert.Equal("...", Said());
    }

    [Fact]
    public void AllWinningKeysOpenTheQuitDialogSixSecondsLaterAndYesQuits()
    {
        StartGame("Veggie");
        Get<PlayerCharacter>().AddNewKeyToPlayer("key_stage_2");
        // At 5.8 seconds nothing has opened yet; at 6.2 seconds the quit dialog shows.
        Play("wait 5.8");
        Assert.Empty(Buttons());
        Play("wait 0.4");
        Assert.Equal("Do you want to leave the house?", Said());
        Assert.False(Engine.QuitRequested);
        Play("click yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeOpensTheQuitDialog()
    {
        StartGame("Veggie");
        // Held for one frame, Escape reads as newly down in that frame.
        Play("key Escape 1");
        Assert.Equal(new[] { "yes", "no" }, Buttons());
    }

    [Fact]
    public void TheRelocatorPutsThePlayerBack()
    {
        StartGame("Veggie");
        // After eight frames the player is short of x 4, where its box would meet the relocator at
        // (5, 0). One more frame crosses it, and the player is sent back to Spawn at the origin.
        Play("key D 8");
        Assert.True(Player().x > 3.5f);
        Play("key D 1");
        Assert.Equal(Vector3.zero, Player());
    }

    [Fact]
    public void LooksFollowTalkingMovingAndFacing()
    {
        StartGame("Veggie");
        Play("key D 1");
        Assert.True(Find("PlayerMoving").activeSelf && !Find("PlayerStanding").activeSelf);
        Assert.True(Find("Player").GetComponent<AudioSource>().isPlaying);
        // Quaternion has no == here, so this checks the four fields exactly.
        Assert.Equal(Quaternion.AngleAxis(90f, Vector3.forward), Find("PlayerFacing").transform.rotation);
        // A second with no key held returns the player to the standing look and stops the step
        // sound.
        Play("wait 1");
        Assert.True(!Find("PlayerMoving").activeSelf && Find("PlayerStanding").activeSelf);
        Assert.False(Find("Player").GetComponent<AudioSource>().isPlaying);
        Play("key W 12");
        Assert.True(Find("GhostTalking").activeSelf && !Find("GhostStanding").activeSelf);
        Assert.True(Find("Ghost").GetComponent<AudioSource>().isPlaying);
        Play("click Goodbye.");
        Assert.True(!Find("GhostTalking").activeSelf && Find("GhostStanding").activeSelf);
        Assert.False(Find("Ghost").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheConsoleServerLogsThatItIsDisabled()
    {
        TextWriter error = System.Console.Error;
        var log = new StringWriter();
        // The stub's Debug.Log writes to standard error. The finally block puts the old writer
        // back even when startup throws.
        System.Console.SetError(log);
        try
        {
            StartGame("Veggie");
        }
        finally
        {
            System.Console.SetError(error);
        }
        Assert.Contains("Console Pro Remote Server is disabled in release mode", log.ToString());
    }

    static void StartGame(string label)
    {
        Game.Start();
        Play("click " + label);
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            string screen = Game.Command(command);
            // The message carries the command and the screen it got back.
            Assert.False(screen.StartsWith("no visible button") || screen.StartsWith("usage"), command + ": " + screen);
        }
    }

    static T Get<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static GameObject Find(string name)
    {
        // This takes the first object in creation order with exactly this name, and throws
        // InvalidOperationException when there is none.
        return Engine.Objects.First(go => go.name == name);
    }

    static Vector3 Player()
    {
        return Find("Player").transform.position;
    }

    static string Said()
    {
        return Find("Textarea").GetComponent<TextMeshProUGUI>().text;
    }

    static string[] Buttons()
    {
        // Only active buttons are included, because GetComponentsInChildren skips inactive objects
        // by default.
        return Find("DialogGui").GetComponentsInChildren<UnityEngine.UI.Button>()
            .Select(button => button.GetComponentInChildren<TextMeshProUGUI>().text).ToArray();
    }

    // What each destabilizee shows: sprite, ghost sprite and animation, music, lamp, filter, title.
    static string World()
    {
        GameObject ghost = Find("Ghost");
        // When the music source is stopped, it reads "silence" instead of a clip name.
        return string.Join(" ", Find("Background").GetComponent<SpriteRenderer>().sprite.name,
            ghost.GetComponent<SpriteRenderer>().sprite.name, ghost.GetComponent<Animator>().runtimeAnimatorController.name,
            Find("Music").GetComponent<AudioSource>().isPlaying ? Find("Music").GetComponent<AudioSource>().clip.name : "silence",
            Find("Lamp").GetComponent<Light>().enabled ? "on" : "off",
            Find("GloomFilter").GetComponent<PostProcessVolume>().enabled ? "on" : "off",
            Find("Title").GetComponent<TextMeshProUGUI>().text);
    }
}
