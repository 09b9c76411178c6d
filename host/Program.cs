// The start: Unity would load the first scene and run the scripts on it. Scenes are not written, so
// this puts the first scene's start script, LoginSceneCtrl, on a GameObject and runs a few seconds
// of frames through the engine stand-in. What the game asks of absent prefabs are blank placeholders.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Engine.PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
        Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        Engine.StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        new GameObject("LoginSceneCtrl").AddComponent<LoginSceneCtrl>();
        Engine.Run(3f);
        Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.0") + " s of game time; login background: "
            + (GameObject.Find("SpriteBg") != null) + ", login UI root: " + (GameObject.Find("UIRoot_Login") != null));
        return 0;
    }
}
