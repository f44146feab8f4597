// The console host: plays the engine's part, builds the scenes and turns typed lines into messages.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Setup()
    {
        // Each kind gets a live prefab with its components and a bare dead-body prefab of the same
        // name. Registering takes both out of the scene, so only their clones are updated or
        // shown.
        foreach (var kind in new[] { "Zombie_strong", "Zombie_fat", "Zombie_regular" })
        {
            var zombie = new GameObject(kind, typeof(ZombieMovement), typeof(MyEnemy), typeof(NavMeshAgent), typeof(Animation));
            // The tests expect a chasing zombie to end within this 1.5 of the player at the
            // origin.
            zombie.GetComponent<ZombieMovement>().DistanceForAttack = 1.5f;
            Resources.Register("Prefab/Zombie_live/" + kind, zombie);
            Resources.Register("Prefab/Zombie_dead/" + kind, new GameObject(kind));
        }

        Application.scenes["Menu"] = () =>
        {
            new GameObject("MenuController", typeof(MenuController));
            new GameObject("SubMenuController", typeof(SubMenuController)).GetComponent<SubMenuController>().tmpBtn = new GameObject("LevelButton");
        };

        Application.scenes["Game"] = () =>
        {
            var game = new GameObject("GameController", typeof(GameController), typeof(ShowAd)).GetComponent<GameController>();
            // Result texts start disabled and the buttons inactive, so Show lists none of them
            // until the game controller turns them on.
            game.youWinText = Label("YouWinText", false, "You win!");
            game.pauseText = Label("PauseText", false, "Pause");
            game.youLoseText = Label("YouLoseText", false, "You lose!");
            game.ReplayButton = Button("ReplayButton");
            game.MenuButton = Button("MenuButton");
            game.BackButton = Button("BackButton");
            game.PanelPause = Button("PanelPause");
            game.PauseButton = new GameObject("PauseButton");
            game.target = new GameObject("Weapon");

            var health = new GameObject("HP", typeof(HealthWidget)).GetComponent<HealthWidget>();
            health.hp_bar = new GameObject("HPBar", typeof(Slider)).GetComponent<Slider>();
            health.shadow = new GameObject("HPShadow", typeof(Image)).GetComponent<Image>();
            health.Live_icon = new GameObject("LiveIcon", typeof(RectTransform), typeof(Animator));

            new GameObject("AmmoLabel", typeof(Text), typeof(MyAmmo));

            var spawn = new GameObject("SpawnController", typeof(SpawnController)).GetComponent<SpawnController>();
            spawn.WaveInfoLable = Label("WaveInfo");
            spawn.WaveLabel = Label("WaveLabel");
            spawn.WaveLabelShadow = Label("WaveLabelShadow");

            new GameObject("Player", typeof(TPSA_AI_Eyes)) { tag = "Player" }.GetComponent<TPSA_AI_Eyes>().debugRaysEnabled = true;
            // Two tagged spawn points at x = -3 and x = 3, 8 units ahead of the player. The tests
            // count one zombie per point each time they spawn.
            foreach (var x in new[] { -3f, 3f })
                new GameObject("SpawnPoint", typeof(ZombieSpawner), typeof(SphereCollider)) { tag = "SpawnPoint" }.transform.position = new Vector3(x, 0, 8);
        };

        Application.scenes["Tweens"] = () =>
        {
            new GameObject("BasicsCube", typeof(Basics));
            new GameObject("Sequences", typeof(Sequences)).GetComponent<Sequences>().target = new GameObject("SequencesCube").transform;
        };
    }

    static Text Label(string name, bool enabled = true, string shows = null)
    {
        var text = new GameObject(name, typeof(Text)).GetComponent<Text>();
        text.enabled = enabled;
        text.text = shows;
        return text;
    }

    static GameObject Button(string name)
    {
        var button = new GameObject(name);
        button.SetActive(false);
        return button;
    }

    public static void Main(string[] args)
    {
        Setup();
        // The first argument picks the scene, matched without regard to case. An unknown name
        // throws.
        Application.LoadLevel(args.Length > 0 ? args[0] : "Menu");
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // At most three parts: object name, message, and the rest as one argument that may
            // hold spaces. Runs of spaces give no empty words.
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var target = Application.objects.FirstOrDefault(o => o.activeSelf && o.name == words[0]);
            // wait is checked first, so it is never sent as a message. "wait 0.5" runs 15 frames,
            // and a missing number throws and ends the host.
            if (words[0] == "wait") Application.Run(float.Parse(words[1]));
            else if (target && words.Length > 1) target.BroadcastMessage(words[1], words.Length > 2 ? words[2] : null);
            else Console.WriteLine("No active object " + words[0]);
            Show();
        }
    }

    // What a player would see: the scene, the time scale, and each active object.
    static void Show()
    {
        Console.WriteLine($"{Application.loadedLevelName}, time scale {Time.timeScale}");
        // Components add text only when they differ from the default: scale only when not one,
        // text only while enabled.
        foreach (var o in Application.objects.Where(o => o.activeSelf))
            Console.WriteLine($"  {o.name} {o.transform.position}" + string.Concat(o.GetComponents<Component>().Select(c => c switch
            {
                Transform t when !t.localScale.Equals(Vector3.one) => " scale " + t.localScale,
                Text t when t.enabled => $" \"{t.text}\"",
                Slider s => " value " + s.value,
                Animation a => " playing " + a.playing,
                MyEnemy e => " Health " + e.Health,
                _ => ""
            })));
    }
}
