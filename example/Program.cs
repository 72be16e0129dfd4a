// The start: builds the title screen's objects as the scene held them, steps frames, presses the keys given on the
// command line (KeyCode names, e.g. Down Return), then prints the menu's choice, the game state and the scene loaded.
using System;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        Engine.Reset("Start");

        GameObject page = new GameObject("StageStart");
        Transform Point(string name, float y)
        {
            var go = new GameObject(name);
            go.transform.SetParent(page.transform);
            go.transform.position = new Vector3(-3f, y, 0f);
            return go.transform;
        }
        GameObject PlayerUI(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(page.transform);
            var child = new GameObject(name + "_Animation");
            child.transform.SetParent(go.transform);
            child.AddComponent<Animator>();
            go.AddComponent<StartUI_animationController>();
            return go;
        }

        var state = new GameObject("DontDestroyPlayerSelected").AddComponent<DontDestroyPlayerSelected>();
        GameObject player1 = PlayerUI("Player1"), player2 = PlayerUI("Player2");

        var menuObject = new GameObject("StartController");
        menuObject.AddComponent<AudioSource>().enabled = false;
        var menu = menuObject.AddComponent<StartController>();
        menu.selectPositionY_1Player = Point("SelectPositionY_1Player", 0f);
        menu.selectPositionY_2Players = Point("SelectPositionY_2Players", -1f);
        menu.selectPositionY_DifficultyStatus = Point("SelectPositionY_DifficultyStatus", -2f);
        menu.selectPositionY_ControlType = Point("SelectPositionY_ControlType", -3f);
        menu.selectPoint = Point("SelectPoint", 0f);
        menu.Player1 = player1;
        menu.Player2 = player2;
        menu.secretCompleteSound = Engine.Prefab("SecretCompleteSound");
        menu.extremeCompleteSound = Engine.Prefab("ExtremeCompleteSound");
        menu.goNextStageDelayTime = 2f;

        Animator ui1 = player1.GetComponentInChildren<Animator>(), ui2 = player2.GetComponentInChildren<Animator>();
        Engine.Run(0.1f);
        foreach (string arg in args)
        {
            string name = arg == "Up" || arg == "Down" ? arg + "Arrow" : arg;
            if (!Enum.TryParse(name, true, out KeyCode key))
            {
                Console.Error.WriteLine("unknown key: " + arg);
                return 1;
            }
            Engine.Press(key);
            Engine.Step();
            Engine.Release(key);
            Engine.Run(0.1f);
        }
        Engine.Run(menu.goNextStageDelayTime + 0.5f);

        Console.WriteLine("menu: startPosition {0}, difficultyStatus {1}, controlType {2}, isSecretComplete {3}; 1P {4}, 2P {5}",
            menu.startPosition, menu.difficultyStatus, menu.controlType, menu.isSecretComplete,
            On(ui1), On(ui2));
        Console.WriteLine("game state: selected {0}, difficultyStatus {1}, isSecretComplete {2}, continuePoint {3}, kept {4}",
            state.selected, state.difficultyStatus, state.isSecretComplete, state.continuePoint, state != null);
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (Exception e in Engine.Errors) Console.Error.WriteLine(e);
        return Engine.Errors.Count == 0 ? 0 : 1;
    }

    static string On(Animator ui)
    {
        return ui.GetBool("isON") ? "on" : "off";
    }
}
