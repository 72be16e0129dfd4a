/*
 * Scene-level tests for the intro video and for the non-gameplay flow between scenes: info pages,
 * the stage loader, stage and game clear, the result screen, the game-over menu, the life displays
 * and the HUD. Each test resets or builds a scene from bare GameObjects and adds only the
 * components and fields the code under test reads. It then advances simulated time with Engine.Run
 * or Engine.Step and checks the loaded scene name, component flags and the fields on the shared
 * DontDestroyPlayerSelected state. Players are made persistent, so the tests can check whether a
 * transition keeps or destroys them.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class VideoTests : SceneTest
{
    /// <summary>
    /// Builds the intro object with a VideoPlayer and an AudioSource next to VideoPlay, so the test
    /// can check that both are playing; the clip only needs to be non-null.
    /// </summary>
    GameObject Video()
    {
        GameObject go = Make("Video");
        go.AddComponent<VideoPlayer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<VideoPlay>().videoClip = new VideoClip();
        return go;
    }

    [Fact]
    public void IntroVideoPlaysThenLoadsTheFirstInfoPageAfter56Seconds()
    {
        GameObject go = Video();
        Engine.Run(2f);
        Assert.True(go.GetComponent<VideoPlayer>().isPlaying);
        Assert.True(go.GetComponent<AudioSource>().isPlaying);
        // At 55 seconds in total no scene has loaded yet, and at 57 seconds the first info page
        // has, so the switch falls in between.
        Engine.Run(53f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(2f);
        Assert.Equal("0To1_Info", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeSkipsTheIntroVideo()
    {
        Video();
        // Escape is tapped half a second in, long before the timed switch, so the load can only
        // come from the skip.
        Engine.Run(0.5f);
        Tap(KeyCode.Escape);
        Assert.Equal("0To1_Info", Application.loadedLevelName);
    }
}

public class FlowTests : SceneTest
{
    /// <summary>
    /// Every flow test that reads progress needs this shared state object, and later asserts check
    /// it against null to see whether a transition destroyed it.
    /// </summary>
    static DontDestroyPlayerSelected State() { return Make("DontDestroyPlayerSelected").AddComponent<DontDestroyPlayerSelected>(); }

    /// <summary>
    /// The name picks the component: "Player" gets Player and any other name gets Player2P. Gravity
    /// is off so the players stay where they are placed. DontDestroyOnLoad lets them outlive scene
    /// loads, so their count after a transition shows whether the code destroyed them.
    /// </summary>
    static GameObject Player(string name, Vector3 position = default(Vector3), int life = 5)
    {
        GameObject go = Make(name, position, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        if (name == "Player") go.AddComponent<Player>().life = life;
        else go.AddComponent<Player2P>().life = life;
        Object.DontDestroyOnLoad(go);
        return go;
    }

    /// <summary>
    /// Simulates one info page: the InfoStageGoToStage object beside a "DeletePage" object, one
    /// frame to start them, then an Escape tap that should leave the page.
    /// </summary>
    static void InfoPage()
    {
        Make("InfoPage").AddComponent<InfoStageGoToStage>();
        Make("DeletePage");
        Engine.Step();
        Tap(KeyCode.Escape);
    }

    [Fact]
    public void EscapeWalksTheInfoPagesToTheStageLoaderThenTheResultAndTheTitle()
    {
        // Three chains are walked in one test, each starting with Engine.Reset into the named
        // scene; with selected set to 1, 0To1_Info leads to Stage1_Info and then to the
        // Change0To1_2Play loader.
        Engine.Reset("0To1_Info");
        DontDestroyPlayerSelected state = State();
        state.selected = 1;
        InfoPage();
        Assert.Equal("Stage1_Info", Application.loadedLevelName);
        InfoPage();
        Assert.Equal("Change0To1_2Play", Application.loadedLevelName);

        // A plain info chain: two Escapes from 4To5_Info reach the Change4To5 loader.
        Engine.Reset("4To5_Info");
        InfoPage();
        InfoPage();
        Assert.Equal("Change4To5", Application.loadedLevelName);

        // From the final page, the first Escape goes to the result and removes both persistent
        // players. The second goes to the title and destroys the state, which Unity's overloaded
        // equality then reports as null.
        Engine.Reset("Stage8_Finish");
        state = State();
        Player("Player");
        Player("Player2P");
        InfoPage();
        Assert.Equal("FinishResult", Application.loadedLevelName);
        Assert.Equal(0, Count("Player") + Count("Player2P"));
        InfoPage();
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.True(state == null);
    }

    [Fact]
    public void StageLoaderTurnsTheGameOnPlacesThePlayersAndLoadsTheStage()
    {
        Engine.Reset("Change1To2");
        DontDestroyPlayerSelected state = State();
        GameObject p1 = Player("Player"), p2 = Player("Player2P");
        // Both players start flagged dead so the test can show the loader clearing the flags.
        p1.GetComponent<Player>().isDeath = true;
        p2.GetComponent<Player2P>().isDeath2P = true;
        Make("Loader").AddComponent<GoNextStage>().goNextStageDelayTime = 1f;
        // With a one-second delay the loader has not fired at 0.9 seconds and has fired by 1.1
        // seconds.
        Engine.Run(0.9f);
        Assert.Equal("Change1To2", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("LeveL2", Application.loadedLevelName);
        Assert.True(state.canPause && state.startCountPlayTime && state.canGameOver);
        Assert.False(p1.GetComponent<Player>().isDeath || p2.GetComponent<Player2P>().isDeath2P);
        // Both players are placed on the same start point of the loaded stage.
        Assert.Equal(new Vector3(139f, 1.8f, 0f), p1.transform.position);
        Assert.Equal(new Vector3(139f, 1.8f, 0f), p2.transform.position);
    }

    [Fact]
    public void StageClearWalksThePlayersRightThenLoadsTheNextInfoPage()
    {
        Engine.Reset("Level");
        DontDestroyPlayerSelected state = State();
        state.canPause = state.startCountPlayTime = true;
        GameObject p1 = Player("Player");
        // The player starts facing left (negative x scale) so the clear sequence can be seen
        // turning it to face right.
        p1.transform.localScale = new Vector3(-1, 1, 1);
        GameObject music = Make("FinishMusic");
        music.AddComponent<AudioSource>().enabled = false;
        FinishMusic finish = music.AddComponent<FinishMusic>();
        finish.StartAudioDelay = 1f;
        finish.playerMoveSpeed = 2f;
        // One frame is enough for the clear component to switch off pausing and the play-time
        // count.
        Engine.Step();
        Assert.False(state.canPause || state.startCountPlayTime);
        // After StartAudioDelay (1 second) the music source is enabled and the player faces right.
        Engine.Run(1f);
        Assert.True(music.GetComponent<AudioSource>().enabled);
        Assert.Equal(new Vector3(1, 1, 1), p1.transform.localScale);
        // At playerMoveSpeed 2, two more seconds move the player about 2 × 2 = 4 units right,
        // hence the 3.9 to 4.1 range.
        Engine.Run(2f);
        Assert.InRange(p1.transform.position.x, 3.9f, 4.1f);
        Engine.Run(3.1f);
        // The next info page has loaded 6.1 seconds after the start. The stage counter reads 1,
        // the jump height is set to 0.205, and the player is parked at (-99, -99, 0).
        Assert.Equal("1To2_Info", Application.loadedLevelName);
        Assert.Equal(1, state.completeStage);
        Assert.Equal(0.205f, p1.GetComponent<Player>().jumpHeight);
        Assert.Equal(new Vector3(-99, -99, 0), p1.transform.position);
    }

    [Fact]
    public void GameEndEnablesTheMusicThenLoadsTheFinishPage()
    {
        Engine.Reset("LeveL8");
        DontDestroyPlayerSelected state = State();
        state.canPause = state.startCountPlayTime = true;
        GameObject music = Make("FinishTheGame");
        music.AddComponent<AudioSource>().enabled = false;
        music.AddComponent<FinishTheGame>().StartAudioDelay = 1f;
        // Game end stops pausing and play-time counting on its first frame, like stage clear, but
        // moves no player.
        Engine.Step();
        Assert.False(state.canPause || state.startCountPlayTime);
        Engine.Run(1f);
        Assert.True(music.GetComponent<AudioSource>().enabled);
        // The finish page loads between 9.1 and 9.3 seconds after start, and completeStage is set
        // to 8.
        Engine.Run(8.1f);
        Assert.Equal("LeveL8", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Stage8_Finish", Application.loadedLevelName);
        Assert.Equal(8, state.completeStage);
    }

    /// <summary>
    /// The canvas and audio start disabled, so the asserts can see the result screen switch each
    /// panel on.
    /// </summary>
    static GameObject Display<T>(string name) where T : Component
    {
        GameObject go = Make(name);
        go.AddComponent<Canvas>().enabled = false;
        go.AddComponent<AudioSource>().enabled = false;
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Wraps a UI Text in its own GameObject, because the display components take GameObjects for
    /// their text fields; Shown reads the text back.
    /// </summary>
    static GameObject Text(string name)
    {
        GameObject go = Make(name);
        go.AddComponent<UnityEngine.UI.Text>();
        return go;
    }

    static string Shown(GameObject text) { return text.GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void ResultShowsStagesPlayTimeDeathsCheatsDifficultyAndGradeThenEscapeGoesToTheTitle()
    {
        Engine.Reset("FinishResult");
        DontDestroyPlayerSelected state = State();
        // Difficulty 1, six cleared stages, five deaths and a play time of 7:42 are what the later
        // text asserts expect.
        state.difficultyStatus = 1;
        state.completeStage = 6;
        state.deathCount = 5;
        state.min = 7;
        state.second = 42;
        Make("DeletePage");
        Result result = Make("Result").AddComponent<Result>();
        // Stage icons reveal one after another at the countNextDisplayTime pace; each slot has a
        // hidden SpriteRenderer and a disabled AudioSource so the test can see when a slot has
        // been shown.
        result.countNextDisplayTime = 0.5f;
        result.unKnownStage = Engine.Prefab("UnknownStage");
        result.displayCompleteStage = new GameObject[8];
        result.gradeDisplay = new SpriteRenderer[8];
        for (int i = 0; i < 8; i++)
        {
            result.displayCompleteStage[i] = Make("Stage" + i);
            result.displayCompleteStage[i].AddComponent<SpriteRenderer>().enabled = false;
            result.displayCompleteStage[i].AddComponent<AudioSource>().enabled = false;
            result.gradeDisplay[i] = Make("Grade" + i).AddComponent<SpriteRenderer>();
            result.gradeDisplay[i].enabled = false;
        }
        result.displayTime = Display<ResultDisplayTime>("Time");
        ResultDisplayTime time = result.displayTime.GetComponent<ResultDisplayTime>();
        time.hourG = Text("Hour");
        time.minG = Text("Min");
        time.secG = Text("Sec");
        result.displayDeath = Display<ResultDisplayDeath>("Death");
        GameObject deaths = result.displayDeath.GetComponent<ResultDisplayDeath>().deathTime = Text("Deaths");
        result.displayCheats = Display<ResultDisplayCheat>("Cheat");
        GameObject cheat = result.displayCheats.GetComponent<ResultDisplayCheat>().cheatAnswer = Text("CheatAnswer");
        result.displayDifficulty = Display<ResultDisplayDifficulty>("Difficulty");
        GameObject difficulty = result.displayDifficulty.GetComponent<ResultDisplayDifficulty>().difficultyType = Text("DifficultyType");

        // At 4 seconds only the first stage icon is showing.
        Engine.Run(4f);
        Assert.True(result.displayCompleteStage[0].GetComponent<SpriteRenderer>().enabled);
        Assert.False(result.displayCompleteStage[1].GetComponent<SpriteRenderer>().enabled);
        // At 7 seconds the sixth slot (index 5) has played its sound and the seventh is still
        // hidden. The two uncleared stages out of eight each got an UnknownStage clone (8 − 6 =
        // 2).
        Engine.Run(3f);
        Assert.True(result.displayCompleteStage[5].GetComponent<AudioSource>().enabled);
        Assert.False(result.displayCompleteStage[6].GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(2, Count("UnknownStage(Clone)"));
        // Expected text is two-digit padded: 0 hours, 7 minutes, 42 seconds, 5 deaths. "NO" is the
        // cheat answer for the default state and "Normal" is the text for difficulty 1. The time
        // panel's canvas is still off at this point.
        Assert.Equal(new[] { "00", "07", "42", "05", "NO", "Normal" },
            new[] { Shown(time.hourG), Shown(time.minG), Shown(time.secG), Shown(deaths), Shown(cheat), Shown(difficulty) });
        Assert.False(result.displayTime.GetComponent<Canvas>().enabled);
        // By 18 seconds every panel has shown. The score for this state is 60, and exactly one
        // grade sprite is lit, the one at index 4.
        Engine.Run(11f);
        Assert.True(result.displayDifficulty.GetComponent<Canvas>().enabled && result.displayTime.GetComponent<AudioSource>().enabled);
        Assert.Equal(60, result.resultScore);
        Assert.True(result.gradeDisplay[4].enabled);
        Assert.Equal(1, System.Array.FindAll(result.gradeDisplay, g => g.enabled).Length);
        // Escape is ignored right after the grade appears; after another 5 seconds it returns to
        // the title and destroys the state.
        Tap(KeyCode.Escape);
        Assert.Equal("FinishResult", Application.loadedLevelName);
        Engine.Run(5f);
        Tap(KeyCode.Escape);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.True(state == null);
    }

    /// <summary>
    /// Builds the game-over scene for the given continues and cleared stage count, with difficulty
    /// 1 and pausing on. The continue counter is shown by an Animator on a child of ContinueNumber.
    /// The cursor and the two option rows start inactive so the asserts can see the screen activate
    /// them; the cursor is at x -2 and the continue and give-up rows sit at y 0 and y -2.
    /// </summary>
    GameObject[] GameOverScreen(int continues, int completeStage)
    {
        DontDestroyPlayerSelected state = State();
        state.continuePoint = continues;
        state.completeStage = completeStage;
        state.difficultyStatus = 1;
        state.canPause = state.startCountPlayTime = true;
        GameObject shown = Make("ContinueNumber");
        Make("Picture").AddComponent<Animator>().transform.SetParent(shown.transform);
        shown.AddComponent<ContinueAnimationController>();
        var items = new[] { Make("Cursor", new Vector3(-2, 0)), Make("ContinueRow", new Vector3(0, 0)), Make("GiveUpRow", new Vector3(0, -2)) };
        foreach (GameObject item in items) item.SetActive(false);
        Make("GameOver").AddComponent<GameOverComeBackToTitle>().activeChooseItem = items;
        return items;
    }

    [Fact]
    public void GameOverScreenContinuesTheStageWithLivesByDifficulty()
    {
        Engine.Reset("GameOver");
        GameObject p1 = Player("Player", default(Vector3), 0), p2 = Player("Player2P", default(Vector3), 0);
        GameObject[] items = GameOverScreen(3, 2);
        DontDestroyPlayerSelected state = Object.FindObjectOfType<DontDestroyPlayerSelected>();
        Engine.Step();
        Assert.False(state.canPause || state.startCountPlayTime);
        // The animator's Status parameter shows the number of continues left (3).
        Assert.Equal(3, Object.FindObjectOfType<Animator>().GetInteger("Status"));
        Engine.Run(6f);
        // By 6 seconds the menu is active with the cursor and give-up row visible.
        Assert.True(items[0].activeSelf && items[2].activeSelf);
        Tap(KeyCode.DownArrow);
        // Down moves the cursor to the give-up row's height (y -2) and Up brings it back to the
        // continue row (y 0).
        Assert.Equal(-2f, items[0].transform.position.y);
        Engine.Step();
        Tap(KeyCode.UpArrow);
        Assert.Equal(0f, items[0].transform.position.y);
        Engine.Step();
        Tap(KeyCode.Return);
        // Continuing after two cleared stages loads the loader for stage 3. It spends one continue
        // (3 to 2), sets both players to 10 lives at difficulty 1, and keeps them.
        Assert.Equal("Change2To3", Application.loadedLevelName);
        Assert.Equal(2, state.continuePoint);
        Assert.Equal(new[] { 10, 10 }, new[] { p1.GetComponent<Player>().life, p2.GetComponent<Player2P>().life });
        Assert.Equal(2, Count("Player") + Count("Player2P"));
    }

    [Fact]
    public void GameOverScreenGivesUpToTheResultOnRequestOrWithoutContinues()
    {
        Engine.Reset("GameOver");
        Player("Player", default(Vector3), 0);
        GameOverScreen(1, 4);
        Engine.Run(6f);
        Engine.Step();
        // With one continue left, choosing the lower row still gives up: the result screen loads
        // and the persistent player is destroyed.
        Tap(KeyCode.DownArrow);
        Engine.Step();
        Tap(KeyCode.Return);
        Assert.Equal("FinishResult", Application.loadedLevelName);
        Assert.Equal(0, Count("Player"));

        Engine.Reset("GameOver");
        Player("Player", default(Vector3), 0);
        // With no continues the screen gives up by itself between 5.9 and 6.1 seconds, with no
        // input.
        GameOverScreen(0, 4);
        Engine.Run(5.9f);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("FinishResult", Application.loadedLevelName);
        Assert.Equal(0, Count("Player"));
    }

    [Fact]
    public void LifeDisplaysFollowThePlayersLivesAndGoWithThem()
    {
        // The two players start with different lives (7 and 4) so each display can be matched to
        // its own player.
        GameObject p1 = Player("Player", default(Vector3), 7), p2 = Player("Player2P", default(Vector3), 4);
        GameObject blue = Make("BlueLife"), red = Make("RedLife");
        Animator blueLife = Make("BlueLifePicture").AddComponent<Animator>(), redLife = Make("RedLifePicture").AddComponent<Animator>();
        blueLife.transform.SetParent(blue.transform);
        redLife.transform.SetParent(red.transform);
        blue.AddComponent<BlueLifeAnimation>();
        red.AddComponent<RedLifeAnimation>();
        Engine.Step();
        Assert.Equal(new[] { 7, 4 }, new[] { blueLife.GetInteger("Life"), redLife.GetInteger("Life") });
        p1.GetComponent<Player>().life = 2;
        // The second player is destroyed while the first loses lives. After two frames the blue
        // display shows 2, and the red one has removed its own object because its player is gone.
        Object.Destroy(p2);
        Engine.Step();
        Engine.Step();
        Assert.Equal(2, blueLife.GetInteger("Life"));
        Assert.Equal(1, Count("BlueLife"));
        Assert.Equal(0, Count("RedLife"));
    }

    [Fact]
    public void HudFollowsTheStageCameraAcrossScenesAndParksWithoutOne()
    {
        GameObject hud = Make("HUD");
        hud.AddComponent<CameraFollowUI>();
        // The camera sits at (10, 3, -10); the HUD should copy its x and y but keep a z of -5.
        GameObject cam = Make("Main Camera", new Vector3(10, 3, -10), "MainCamera");
        cam.AddComponent<Camera>();
        CameraController follow = cam.AddComponent<CameraController>();
        follow.cameraBounds = Box<BoxCollider2D>(Make("CameraBounds"), 100, 100, false);
        follow.LeftBorder = Make("LeftBorder");
        follow.BulletKillerLeft = Make("BulletKillerLeft");
        follow.BulletKillerRight = Make("BulletKillerRight");
        follow.BulletKillerTop = Make("BulletKillerTop");
        follow.BulletKillerDown = Make("BulletKillerDown");
        Make("s1_FinalLine").AddComponent<s1_FinalLine>();
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(10, 3, -5), hud.transform.position);
        // After loading LeveL7 with no stage camera, the HUD parks at (-999, -999, -5). Only one
        // HUD exists, and no errors were logged during the switch.
        Application.LoadLevel("LeveL7");
        Engine.Step();
        Engine.Step();
        Assert.Equal(new Vector3(-999, -999, -5), hud.transform.position);
        Assert.Equal(1, Count("HUD"));
        Assert.Empty(Engine.Errors);
    }
}
