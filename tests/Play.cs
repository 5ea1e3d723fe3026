using System;
using System.IO;
using System.Linq;
using GameJolt.API.Core;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes and plays its commands, as the start does, keeping what it writes.
static class Play
{
    static readonly string root = FindRoot();
    public static StringWriter Out;

    public static void Load(string scene, string news = "stubs/news")
    {
        Engine.Reset();
        StaticInfo.RayLength = 10;
        StaticInfo.LauncherForce = 1000;
        MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser = null;
        Environment.SetEnvironmentVariable("NEWS_URL", new Uri(Path.Combine(root, news)).AbsoluteUri + "/");
        Console.SetOut(Out = new StringWriter());
        Game.Register();
        Engine.Load(scene);
    }

    // Signs in from the menu, then goes to the scene.
    public static void SignedIn(string scene)
    {
        Load("Menu");
        Run("send Menu GamejoltLogin");
        Engine.Load(scene);
    }

    public static void Run(params string[] commands) => Array.ForEach(commands, Game.Run);
    public static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    public static int Count(string name) => Engine.Objects.Count(g => g.name == name);
    public static string Text(string name) => Obj(name).GetComponent<UnityEngine.UI.Text>().text;
    public static Color Colour(string name) => Obj(name).GetComponent<Renderer>().material.color;
    public static bool Trophy(int id) => PlayerPrefs.GetInt("GotTrophie" + id) == 1;
    public static string NewsPage => File.ReadAllText(Path.Combine(root, "stubs/news/news.html"));

    public static void Aim(string name)
    {
        var p = Camera.main.WorldToScreenPoint(Obj(name).transform.position);
        Engine.Mouse(p.x, p.y);
    }

    static string FindRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }
}
