// The start: builds the Level and Menu scenes as the editor would load them, runs their frames, and acts on one command a line from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public class Score : ScoreCounter { public int Shown { get { return CurrentScore; } } }

    public static Unit Player;
    public static AlienSpawner Spawner;
    public static RewindManager Rewind;
    public static ActiveButtonOnPress Hold;
    public static Score ScoreBoard;
    public static GameObject AbortMenu;
    public static dynamic Exit;

    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static AnimationData[] Clips(string prefix)
    {
        return Enum.GetValues(typeof(AnimationType)).Cast<AnimationType>().Select(t => new AnimationData { type = t, name = prefix + t }).ToArray();
    }

    static void ExitMenu(dynamic exit)
    {
        AbortMenu = new GameObject("AbortMenu");
        AbortMenu.SetActive(false);
        (Exit = exit).AbortMenu = AbortMenu;
    }

    public static void Level()
    {
        Application.LoadLevel("Level");
        AlienBehavior.player = null;
        Unit.MovementBounds = new Vector2(0, 1000);
        var floor = Add<Floor>("Floor");
        Player = Add<Unit>("Player");
        Player.gameObject.tag = "Player";
        Player.currentFloor = floor;
        Player.transform.position = new Vector3(500, 0, 0);
        Add<DifficultyManager>("DifficultyManager");
        var alien = new GameObject("Alien");
        alien.SetActive(false);
        alien.AddComponent<Unit>();
        alien.AddComponent<AlienBehavior>().maxShooting = 200;
        alien.AddComponent<tk2dSprite>();
        alien.AddComponent<tk2dSpriteAnimator>();
        alien.AddComponent<CustomAnimator>().animations = Clips("alien");
        alien.AddComponent<AnimationOverrider>().animations = Clips("ghost");
        alien.AddComponent<RewindUnit>();
        Add<LevelManager>("LevelManager").alienPrefab = alien;
        Rewind = Add<RewindManager>("RewindManager");
        Spawner = Add<AlienSpawner>("AlienSpawner");
        Spawner.floor = floor;
        Spawner.transform.position = new Vector3(100, 0, 0);
        Hold = Add<ActiveButtonOnPress>("HoldButton");
        ScoreBoard = Add<Score>("ScoreCounter");
        ExitMenu(Add<AndroidMenuExit>("AndroidMenuExit"));
    }

    public static void Wait(float seconds)
    {
        for (var i = Math.Round(seconds * 50); i > 0; i--) { Time.Frame(0.02f); }
    }

    public static string Run(string line)
    {
        var word = line.Split(' ');
        var arg = word.Length > 1 ? word[1] : "";
        switch (word[0])
        {
            case "wait": Wait(float.Parse(arg)); break;
            case "escape": Input.Press(KeyCode.Escape); Time.Frame(0.02f); break;
            case "yes": Exit.YesButton(); break;
            case "no": Exit.NoButton(); break;
            case "press": Hold.OnPress(arg == "down"); break;
            case "player": Player.transform.position = new Vector3(float.Parse(arg), 0, 0); break;
            case "difficulty": DifficultyManager.Instance.currentDifficulty = int.Parse(arg); break;
            case "ghost": LevelManager.Instance.ghostmode = arg == "on"; break;
            case "score": ScoreBoard.targetScore = int.Parse(arg); break;
            case "spawner": if (arg == "on") { Spawner.gameObject.SetActive(true); } else { Spawner.Die(); } break;
            case "rewind": Rewind.StartRewind(); break;
            case "freeze": Rewind.Freeze(arg == "on"); break;
        }
        if (Application.loadedLevelName == "Menu" && Exit is AndroidMenuExit) { ExitMenu(Add<AndroidMenuMainExit>("AndroidMenuMainExit")); }

        return string.Format("t={0:0.00} {1} menu={2} hold={3} score={4} spawner={5}", Time.time, Application.loadedLevelName, AbortMenu.activeSelf, Hold.active, ScoreBoard.Shown, Spawner.gameObject.activeSelf)
            + string.Concat(AlienBehavior.Index.Select(a =>
            {
                var clip = a.GetComponent<tk2dSpriteAnimator>().CurrentClip;
                return string.Format(" | alien x={0:0} {1} alpha={2} {3}", a.transform.position.x, a.currentState, a.GetComponent<tk2dSprite>().color.a, clip == null ? "-" : clip.name);
            }));
    }

    static void Main()
    {
        Level();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) { Console.WriteLine(Run(line)); }
    }
}
