using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part. It builds the scenes, reads the player's input a line per step from
/// standard input, runs frames and prints what follows. W, A, S and D walk the player, standing in for
/// the first-person controller.
/// </summary>
public static class Host
{
    public const float Step = 0.02f;
    const float WalkSpeed = 6;

    public static void Main()
    {
        Console.WriteLine(Start("MainMenu"));
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    public static string Start(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
        return Status();
    }

    /// <summary>
    /// "click NAME" presses a shown menu's button, then runs a frame. Else the line names the keys held,
    /// with "*N" to hold them for N frames; an empty line is one frame with nothing held.
    /// </summary>
    public static string Do(string line)
    {
        AudioSource.played.Clear();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            menu panel = GameObject.Find(words[1])?.transform.parent?.gameObject.GetComponent<menu>();
            if (panel == null)
            {
                return "no menu shown has a button " + words[1];
            }
            typeof(menu).GetMethod(words[1]).Invoke(panel, null);
            Frame(new KeyCode[0]);
            return Status();
        }
        int frames = 1;
        var held = new List<KeyCode>();
        foreach (string word in words)
        {
            string[] parts = word.Split('*');
            if (parts.Length > 2 || parts.Length == 2 && !int.TryParse(parts[1], out frames))
            {
                return "not a count of frames: " + word;
            }
            if (parts[0] != "")
            {
                if (!Enum.GetNames<KeyCode>().Contains(parts[0]))
                {
                    return "not a key: " + parts[0];
                }
                held.Add(Enum.Parse<KeyCode>(parts[0]));
            }
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Frame(held);
        }
        return Status();
    }

    static void Frame(ICollection<KeyCode> held)
    {
        Rigidbody body = Find<Rigidbody>();
        if (body != null)
        {
            float Axis(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
            body.velocity = new Vector3(Axis(KeyCode.D, KeyCode.A), 0, Axis(KeyCode.W, KeyCode.S)) * WalkSpeed;
        }
        Engine.Step(Step, held);
    }

    /// <summary>
    /// The first component of type T in the scene, shown or hidden.
    /// </summary>
    public static T Find<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static string Status()
    {
        string status = SceneManager.GetActiveScene().name;
        HealthHandler health = Find<HealthHandler>();
        if (health != null)
        {
            dynamic gun = new MonoBehaviour[] { Find<pistol>(), Find<rifle>(), Find<shotgun>() }.FirstOrDefault(g => g.gameObject.activeInHierarchy);
            chicken bird = Find<chicken>();
            status += $" | health {HealthHandler.playerHealth} hearts {health.hearts.trigger}"
                + (gun == null ? " | weapons hidden" : $" | {gun.GetType().Name} {gun.bulletsInGun}+{gun.ReserveB.text}")
                + $" | fov {Find<Camera>().fieldOfView:0.#} | enemy {(Find<BadGuy1>().dead ? "dead" : "alive")}"
                + $" | chicken {(bird == null ? "gone" : bird.dead ? "dead" : "there")}";
        }
        var menus = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<menu>() != null).Select(o => o.name);
        return status + $" | menus: {string.Join(", ", menus.DefaultIfEmpty("none"))} | time {Time.timeScale} | cursor {Cursor.lockState}"
            + (Cursor.visible ? " shown" : " hidden") + " | sounds: " + string.Join(", ", AudioSource.played);
    }
}
