// Does the Unity engine's part as host: builds the scenes in code, reads keys from standard input a line
// at a time, steps frames and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Objects made by Make since the last Build; Build empties it first and prints it last, so the
    /// list shows only the new scene.
    /// </summary>
    static List<GameObject> built = new List<GameObject>();
    /// <summary>
    /// Button names that an input word can press: Play and Quit on the menu, Resume and Quit in the
    /// level.
    /// </summary>
    static Dictionary<string, Action> buttons;
    /// <summary>
    /// hud and player are set only by BuildLevel; Play reads them only when the active scene is
    /// index 1.
    /// </summary>
    static Text hud;
    static GameObject player;

    public static void Main()
    {
        // Exits as soon as quitting is raised, so a quit pressed in Play skips the rest of that
        // line.
        Application.quitting += () =>
        {
            Console.WriteLine("quit");
            Environment.Exit(0);
        };
        // Subscribed before the first LoadScene so that scene 0 is built too; every later load,
        // such as the menu's Play, rebuilds through here.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.buildIndex);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    // Presses the line's buttons, then holds its keys for its number of frames.
    static void Play(string line)
    {
        var pressed = new List<Action>();
        var keys = new List<KeyCode>();
        int frames = 1;
        // A number sets the frame count, so the last one wins, and buttons are tried before key
        // names. "RightArrow W 10" holds both keys for 10 frames; any unknown word drops the whole
        // line.
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(word, out int number))
            {
                frames = number;
            }
            else if (buttons.TryGetValue(word, out var button))
            {
                pressed.Add(button);
            }
            else if (Enum.TryParse(word, out KeyCode key))
            {
                keys.Add(key);
            }
            else
            {
                Console.WriteLine("unknown: " + word);
                return;
            }
        }
        // Buttons go first, so one that loads a scene rebuilds it before the frames are stepped
        // there.
        pressed.ForEach(button => button());
        Input.SetKeys(keys.ToArray());
        Engine.Step(frames);
        // Letting go of every key means a key named again on the next line counts as newly
        // pressed.
        Input.SetKeys();
        int index = SceneManager.GetActiveScene().buildIndex;
        if (index != 1)
        {
            Console.WriteLine("scene=" + index);
            return;
        }
        var p = player.transform.position;
        // Lazy, so each bug's getHostile is read when string.Join runs, in the order the tag
        // search returns.
        var bugs = GameObject.FindGameObjectsWithTag("Bugs").Select(bug => bug.GetComponent<BugScript>().getHostile());
        Console.WriteLine($"scene=1 player=({p.x:0.00},{p.y:0.00}) hud=\"{hud.text}\" energy={GeneralScript.PlayerEnergy} bitScore={GeneralScript.bitScore} health={GeneralScript.health}"
            + $" lives={player.GetComponent<HurtScript>().lives} paused={PauseMenu.isPaused} spells={GameObject.FindGameObjectsWithTag("Spell").Length} bugs={string.Join(",", bugs)}");
    }

    // Builds the scene that has just been loaded: 0 the main menu, 1 the level, any other nothing.
    public static void Build(int scene)
    {
        Console.WriteLine("scene " + scene);
        built.Clear();
        buttons = new Dictionary<string, Action>();
        if (scene == 0)
        {
            var menu = Make("Menu", 0, 0).AddComponent<MenuScript>();
            buttons["Play"] = menu.playGame;
            buttons["Quit"] = menu.QuitGame;
        }
        else if (scene == 1)
        {
            BuildLevel();
        }
        Console.WriteLine("objects:" + string.Concat(built.Select(o => $" {o.name}@{o.transform.position.x}")));
    }

    static void BuildLevel()
    {
        var camera = Make("Camera", 0, 0, tag: "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraScript>();
        var hudObject = Make("HUD", 0, 0);
        hud = hudObject.AddComponent<Text>();
        hudObject.AddComponent<GeneralScript>().BitText = hud;
        var pause = Make("PauseMenu", 0, 0).AddComponent<PauseMenu>();
        pause.pauseMenu = Make("PausePanel", 0, 0);
        pause.pauseMenu.SetActive(false);
        buttons["Resume"] = pause.ResumeGame;
        buttons["Quit"] = pause.QuitGame;

        // Kept inactive, the spell and heart given to PlayerScript and HurtScript run no scripts
        // and are skipped by tag searches such as Play's spell count.
        var spell = Make("Spell", 0, 0, 0.5f, 0.5f, "Spell");
        Sprite<SpellScript>(spell).XVelocity = 0.2f;
        spell.SetActive(false);
        var heart = Make("Heart", 0, 0, tag: "Heart");
        heart.SetActive(false);
        player = Make("Player", -10, 1, 1, 2, "Player");
        Sprite<PlayerScript>(player).SpellObj = spell;
        var hurt = player.AddComponent<HurtScript>();
        hurt.heartPrefab = heart;
        hurt.camera = camera.transform;
        follow.playerObject = player;

        // Ground boxes span x -14 to 18 and 23 to 29, with tops at y -0.1, so a player 2 high
        // stands centred near y 0.9; the FallBox (x 17 to 24) lies under the gap.
        int ground = LayerMask.NameToLayer("Ground + Wall");
        Make("Ground", 2, -3.1f, 32, 6, "Ground").layer = ground;
        Make("Ground", 26, -3.1f, 6, 6, "Ground").layer = ground;
        // The walls' inner faces are at x -14 and 29; the ceiling's underside is at y 2.5, over x
        // -8 to -6.
        Make("Wall", -14.5f, 4, 1, 10, "Wall").layer = ground;
        Make("Wall", 29.5f, 4, 1, 10, "Wall").layer = ground;
        Make("Ceiling", -7, 3, 2, 1).layer = ground;

        Sprite<ItemScript>(Make("Bit", -4, 1, 1, 1, "Bit"));
        Sprite<ItemScript>(Make("Bit", -2, 1, 1, 1, "Bit"));
        Sprite<PowerNibbleCode>(Make("Nibble", 0, 1, 1, 1)).value = 3;
        Make("CheckPoint", 3, 1, 1, 2, "CheckPoint");
        Sprite<MoveUpDown>(Make("Floater", 6, 2.5f)).isHostile = true;
        // The markers are tagged Wall but left on the default layer, one on each side of the bug's
        // start at 11.5.
        Make("Marker", 8, 1, 0.2f, 2, "Wall");
        Make("Marker", 15, 1, 0.2f, 2, "Wall");
        Sprite<BugScript>(Make("Bug", 11.5f, 0.4f, 1, 1, "Bugs")).speed = 2;
        Make("FallBox", 20.5f, -9, 7, 1, "FallBox");
        Make("End", 26, 1, 1, 2, "End");
    }

    // Gives the object an animated sprite and the script.
    static T Sprite<T>(GameObject made) where T : MonoBehaviour, new()
    {
        made.AddComponent<Animator>();
        made.AddComponent<SpriteRenderer>();
        return made.AddComponent<T>();
    }

    // A plain object of the running scene at (x, y), with a box trigger of w by h where w is given.
    public static GameObject Make(string name, float x, float y, float w = 0, float h = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        if (w > 0)
        {
            made.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
        built.Add(made);
        return made;
    }
}
