/*
 * Tests for the title menu and for the game-state object that outlives scene loads, all driven by
 * a scene engine that advances frame by frame or by seconds. TitleTests builds a whole title scene
 * in Title(), then presses keys one frame at a time through Keys. Each test checks the cursor row,
 * the Animator parameters on the 1P and 2P pictures, and the values copied into the shared
 * DontDestroyPlayerSelected object. GameStateTests build that object alone and check that it
 * survives a scene load, counts play time, toggles pause and loads the game-over scene.
 */
using UnityEngine;
using Xunit;

public class TitleTests : SceneTest
{
    StartController menu;
    DontDestroyPlayerSelected state;
    /// <summary>
    /// Title() sets these and every TitleTests case reads them; ui1 and ui2 are the Animators on
    /// the child pictures under Player1 and Player2, not on those objects.
    /// </summary>
    Animator ui1, ui2;

    // The title scene: the page, the select points, the 1P and 2P pictures, the menu with its music, the game state.
    void Title()
    {
        // The scene is named "Start" so later asserts can tell it apart from the load to
        // "VideoSence".
        Engine.Reset("Start");
        GameObject page = Make("StageStart");
        state = Make("DontDestroyPlayerSelected").AddComponent<DontDestroyPlayerSelected>();
        menu = Make("StartController").AddComponent<StartController>();
        // The AudioSource starts disabled so the first test can see the menu switch its music on
        // after 1.6 seconds.
        menu.gameObject.AddComponent<AudioSource>().enabled = false;
        menu.selectPoint = Make("SelectPoint").transform;
        // The four row markers sit one unit apart at y = 0, -1, -2 and -3, so the cursor on row n
        // is expected at y = -n.
        menu.selectPositionY_1Player = Make("Y1", new Vector3(0, 0)).transform;
        menu.selectPositionY_2Players = Make("Y2", new Vector3(0, -1)).transform;
        menu.selectPositionY_DifficultyStatus = Make("Y3", new Vector3(0, -2)).transform;
        menu.selectPositionY_ControlType = Make("Y4", new Vector3(0, -3)).transform;
        menu.Player1 = UI("Player1", page, out ui1);
        menu.Player2 = UI("Player2", page, out ui2);
        menu.secretCompleteSound = Engine.Prefab("SecretSound");
        menu.extremeCompleteSound = Engine.Prefab("ExtremeSound");
        // Two seconds from the start press to the load: the start test still sees "Start" at 1.8 s
        // and "VideoSence" after 0.2 s more.
        menu.goNextStageDelayTime = 2f;
        // One frame runs before any test presses a key.
        Engine.Step();
    }

    /// <summary>
    /// Makes a named object under the page with a child "…Picture" that holds the Animator passed
    /// back through animator; the StartUI_animationController goes on the parent.
    /// </summary>
    static GameObject UI(string name, GameObject page, out Animator animator)
    {
        GameObject go = Make(name);
        go.transform.SetParent(page.transform);
        GameObject picture = Make(name + "Picture");
        picture.transform.SetParent(go.transform);
        animator = picture.AddComponent<Animator>();
        go.AddComponent<StartUI_animationController>();
        return go;
    }

    /// <summary>
    /// Taps each key and then advances one frame, so every key lands in a frame of its own.
    /// </summary>
    static void Keys(params KeyCode[] keys)
    {
        foreach (KeyCode k in keys) { Tap(k); Engine.Step(); }
    }

    /// <summary>
    /// A ten-key run; the key after it picks the outcome: KeypadEnter gives isSecretComplete 1,
    /// Keypad5 gives 2, and Return with the cursor on row 1 gives difficulty 3.
    /// </summary>
    static readonly KeyCode[] Code =
    {
        KeyCode.Keypad8, KeyCode.Keypad8, KeyCode.Keypad2, KeyCode.Keypad2, KeyCode.Keypad4,
        KeyCode.Keypad6, KeyCode.Keypad4, KeyCode.Keypad6, KeyCode.B, KeyCode.A
    };

    /// <summary>
    /// Four downs from row 0 stop at row 3 and don't wrap round; two ups then give row 1, and two
    /// more stop at row 0.
    /// </summary>
    [Fact]
    public void CursorMovesDownAndUpOverTheFourRows()
    {
        Title();
        Engine.Run(1.6f);
        Assert.True(menu.GetComponent<AudioSource>().enabled);
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow);
        Assert.Equal(3, menu.startPosition);
        Assert.Equal(-3f, menu.selectPoint.position.y);
        Assert.Equal(3, ui1.GetInteger("Selected"));
        Keys(KeyCode.UpArrow, KeyCode.UpArrow);
        Assert.Equal(1, menu.startPosition);
        Assert.Equal(-1f, menu.selectPoint.position.y);
        Keys(KeyCode.UpArrow, KeyCode.UpArrow);
        Assert.Equal(0, menu.startPosition);
        Assert.Equal(0f, menu.selectPoint.position.y);
    }

    /// <summary>
    /// Return on row 2 steps difficulty 0→1→2→0, shown on ui2; on row 3 it steps control type
    /// 0→1→2→0, shown on ui1. Neither one leaves the scene.
    /// </summary>
    [Fact]
    public void ReturnCyclesDifficultyAndControlType()
    {
        Title();
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);
        Assert.Equal(2, menu.difficultyStatus);
        Assert.Equal(2, ui2.GetInteger("DifficultyStatus"));
        Keys(KeyCode.Return);
        Assert.Equal(0, menu.difficultyStatus);
        Keys(KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal(1, ui1.GetInteger("ControlType"));
        Keys(KeyCode.Return, KeyCode.Return);
        Assert.Equal(0, menu.controlType);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ReturnStartsTheGameForOneOrTwoPlayersThenLoadsTheVideo(int players)
    {
        Title();
        // The down-up pair moves the cursor and brings it back to row 0 before the choice.
        Keys(KeyCode.DownArrow, KeyCode.UpArrow);
        if (players == 1) Keys(KeyCode.DownArrow);
        Keys(KeyCode.Return);
        Assert.Equal(players == 1, ui2.GetBool("isON"));
        Assert.Equal(players == 0, ui1.GetBool("isON"));
        Assert.Equal(players, state.selected);
        // Once the game has started, the arrows no longer move the cursor.
        Keys(KeyCode.DownArrow);
        Assert.Equal(players, menu.startPosition);
        Engine.Run(1.8f);
        Assert.Equal("Start", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("VideoSence", Application.loadedLevelName);
        // The title objects are gone after the load; only the game-state object is still found.
        Assert.Equal(0, Count("StageStart") + Count("StartController"));
        Assert.NotNull(Object.FindObjectOfType<DontDestroyPlayerSelected>());
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// After the run, the final key sets isSecretComplete and makes one secret sound; Return then
    /// starts the game, and the state keeps the value with difficulty 0.
    /// </summary>
    [Theory]
    [InlineData(KeyCode.KeypadEnter, 1)]
    [InlineData(KeyCode.Keypad5, 2)]
    public void SecretCodeGivesExtraLifeAndTheGameStateKeepsIt(KeyCode last, int secret)
    {
        Title();
        Keys(Code);
        Keys(last, KeyCode.Return);
        Assert.Equal(secret, menu.isSecretComplete);
        Assert.Equal(1, Count("SecretSound(Clone)"));
        Assert.Equal(secret, state.isSecretComplete);
        Assert.Equal(0, state.difficultyStatus);
    }

    /// <summary>
    /// With the cursor on row 1, Return ends the run itself: difficulty 3, one extreme sound and
    /// the 2-player picture on. One frame later the state holds difficulty 3 and selected 1, and it
    /// keeps 3 after the load.
    /// </summary>
    [Fact]
    public void SecretCodeEndingInReturnStartsAnExtremeGameThatReachesTheGameState()
    {
        Title();
        Keys(KeyCode.DownArrow);
        Keys(Code);
        Tap(KeyCode.Return);
        Assert.Equal(3, menu.difficultyStatus);
        Assert.Equal(1, Count("ExtremeSound(Clone)"));
        Assert.True(ui2.GetBool("isON"));
        Engine.Step();
        Assert.Equal(3, state.difficultyStatus);
        Assert.Equal(1, state.selected);
        Engine.Run(2f);
        Assert.Equal("VideoSence", Application.loadedLevelName);
        Assert.Equal(3, state.difficultyStatus);
    }

    /// <summary>
    /// A 2.1 s gap after the third key breaks the run, so the remaining keys, the last one
    /// included, unlock nothing.
    /// </summary>
    [Fact]
    public void SecretCodeResetsWhenAKeyComesOver2SecondsLate()
    {
        Title();
        Keys(KeyCode.Keypad8, KeyCode.Keypad8, KeyCode.Keypad2);
        Engine.Run(2.1f);
        Keys(KeyCode.Keypad2, KeyCode.Keypad4, KeyCode.Keypad6, KeyCode.Keypad4, KeyCode.Keypad6, KeyCode.B, KeyCode.A, KeyCode.KeypadEnter);
        Assert.Equal(0, menu.isSecretComplete);
        Assert.Equal(0, Count("SecretSound(Clone)"));
    }
}

public class GameStateTests : SceneTest
{
    static DontDestroyPlayerSelected State() { return Make("DontDestroyPlayerSelected").AddComponent<DontDestroyPlayerSelected>(); }

    /// <summary>
    /// Makes a zero-gravity object tagged "Player" and sets life when T is Player or Player2P; any
    /// other T is returned as is.
    /// </summary>
    static T Player<T>(string name, int life) where T : Component
    {
        GameObject go = Make(name, default(Vector3), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        T p = go.AddComponent<T>();
        if (p is Player p1) p1.life = life;
        if (p is Player2P p2) p2.life = life;
        return p;
    }

    /// <summary>
    /// continuePoint starts at 3, and the same instance is still alive after "VideoSence" loads.
    /// </summary>
    [Fact]
    public void GameStateStaysAcrossSceneLoadsWithThreeContinues()
    {
        DontDestroyPlayerSelected state = State();
        Application.LoadLevel("VideoSence");
        Engine.Step();
        Assert.Equal("VideoSence", Application.loadedLevelName);
        Assert.True(state != null);
        Assert.Equal(3, state.continuePoint);
    }

    /// <summary>
    /// Starting from 0:59:58, one second without startCountPlayTime changes nothing. Counting for
    /// 2.01 s goes 58→59→60, which rolls over to second 0 and minute 60, which rolls over to hour
    /// 1, so the time reads 1:00:00. Three paused seconds add nothing, and 1.5 s unpaused add one
    /// second.
    /// </summary>
    [Fact]
    public void PlayTimeCountsIntoHourMinSecondWhileStartedAndNotPaused()
    {
        DontDestroyPlayerSelected state = State();
        state.min = 59;
        state.second = 58;
        Engine.Run(1f);
        Assert.Equal(58, state.second);
        state.startCountPlayTime = true;
        Engine.Run(2.01f);
        Assert.Equal(new[] { 1, 0, 0 }, new[] { state.hour, state.min, state.second });
        state.canPause = true;
        Pause();
        Engine.Run(3f);
        Assert.Equal(0, state.second);
        Pause();
        Engine.Run(1.5f);
        Assert.Equal(1, state.second);
    }

    /// <summary>
    /// Taps P and advances one frame.
    /// </summary>
    static void Pause() { Tap(KeyCode.P); Engine.Step(); }

    /// <summary>
    /// P does nothing while canPause is false, and Escape doesn't stop the game. Clearing canPause
    /// while stopped releases isStop on the next frame.
    /// </summary>
    [Fact]
    public void PauseKeyTogglesIsStopOnlyWhilePausingIsAllowed()
    {
        DontDestroyPlayerSelected state = State();
        Pause();
        Assert.False(state.isStop);
        state.canPause = true;
        Tap(KeyCode.Escape);
        Assert.False(state.isStop);
        Pause();
        Assert.True(state.isStop);
        Pause();
        Assert.False(state.isStop);
        Pause();
        state.canPause = false;
        Engine.Step();
        Assert.False(state.isStop);
    }

    /// <summary>
    /// Lives 0 and 4 give checkPlayersLife 4. When both lives are 0, the load to "GameOver" waits
    /// until canGameOver is set, and canGameOver is cleared again after the load.
    /// </summary>
    [Fact]
    public void GameOverSceneLoadsOnceEveryPlayersLifeIsOutWhileGameOverIsAllowed()
    {
        Engine.Reset("LeveL3");
        DontDestroyPlayerSelected state = State();
        state.canGameOver = true;
        Player<Player>("Player", 0);
        Player2P p2 = Player<Player2P>("Player2P", 4);
        Engine.Step();
        Assert.Equal(4, state.checkPlayersLife);
        state.canGameOver = false;
        p2.life = 0;
        Engine.Step();
        Assert.Equal("LeveL3", Application.loadedLevelName);
        state.canGameOver = true;
        Engine.Step();
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.False(state.canGameOver);
        Assert.True(state != null);
    }
}
