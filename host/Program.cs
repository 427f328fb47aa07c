// The engine's part: builds the scene that ControllerPlayer expects and runs one 0.1 s frame for each
// line of standard input, until the input ends or the game quits.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    // posx, posy, widt, heigh of rects 0 to 11, e.g. Play (0) at 1920 / 1.5, 1080 / 4, size 480 x 120.
    private static readonly float[,] Layout =
    {
        { 1.5f, 4, 4, 9 }, { 30, 20, 2, 1.5f }, { 30, 20, 8, 9 }, { 1.5f, 20, 16, 9 },
        { 1.25f, 20, 8, 9 }, { 1.5f, 2, 4, 9 }, { 20, 9, 6, 3 }, { 20, 2, 6, 20 },
        { 3, 2, 8, 9 }, { 4, 9, 4, 18 }, { 20, 18, 4, 20 }, { 1.5f, 20, 4, 1.5f },
    };

    /// <summary>
    /// BuildScene comes first since each Step drives its scene; hasQuit is tested before ReadLine,
    /// so no line is read after a frame quits.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    public static ControllerPlayer BuildScene()
    {
        // GameObject's constructor adds each object to this list, so clearing it and the queued
        // Later call first gives a second call an empty scene.
        PlayerLoop.Objects.Clear();
        PlayerLoop.Later = null;
        GameObject menuCam = new GameObject("MenuCam");
        menuCam.AddComponent<Camera>();
        menuCam.AddComponent<AudioListener>();
        ControllerPlayer controller = new GameObject("ControllerPlayer").AddComponent<ControllerPlayer>();
        controller.MenuCam = menuCam;
        controller.Player = new GameObject("Player") { active = false };
        controller.spawner = new GameObject("spawner") { active = false };
        // Each public Texture2D field gets a texture named after it, which GUI calls print, such
        // as PlayTexture.
        foreach (FieldInfo field in typeof(ControllerPlayer).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
        {
            field.SetValue(controller, new Texture2D { name = field.Name });
        }
        string[] names = { "posx", "posy", "widt", "heigh" };
        // Fills fields posx0 to heigh11: i / 4 picks the rect and i % 4 the column, so i = 5 sets
        // posy1 to Layout[1, 1] = 20.
        for (int i = 0; i < 48; i++)
        {
            typeof(ControllerPlayer).GetField(names[i % 4] + i / 4).SetValue(controller, Layout[i / 4, i % 4]);
        }
        return controller;
    }

    // One frame: "", "click X Y", "key Escape", "key Delete", "hit head N" or "hit body N".
    public static void Step(string line)
    {
        // A blank line gives an empty array and a null first word, so no case matches and the
        // frame runs with no input.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Vector3? click = null;
        KeyCode[] keys = new KeyCode[0];
        switch (words.FirstOrDefault())
        {
            case "click":
                click = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "key":
                keys = new[] { Enum.Parse<KeyCode>(words[1]) };
                break;
            case "hit":
                // Any part other than head counts as Body, and the hit lands before the frame
                // runs.
                Hit(words[1] == "head" ? "Head" : "Body", int.Parse(words[2]));
                break;
        }
        PlayerLoop.Frame(0.1f, click, keys);
    }

    private static void Hit(string collider, int damage)
    {
        // Hits add up on one cyborg until it is destroyed and leaves the object list; the next hit
        // then spawns a fresh one.
        Status cyborg = UnityEngine.Object.FindObjectOfType<Status>() ?? SpawnCyborg();
        AS_Bullet bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
        bullet.Damage = damage;
        bullet.gameObject.AddComponent<Delay>();
        // RootObject ties each hitter to this cyborg, and its name, copied from its GameObject, is
        // Head or Body; h && skips objects without a hitter.
        PlayerLoop.Objects.Select(g => g.GetComponent<AS_BulletHiter>())
            .First(h => h && h.RootObject == cyborg.gameObject && h.name == collider)
            .OnHit(new RaycastHit(), bullet);
    }

    private static Status SpawnCyborg()
    {
        Status cyborg = new GameObject("Cyborg").AddComponent<Status>();
        new GameObject("Head").AddComponent<Hit_Head>().RootObject = cyborg.gameObject;
        new GameObject("Body").AddComponent<Hit_Body>().RootObject = cyborg.gameObject;
        return cyborg;
    }
}
