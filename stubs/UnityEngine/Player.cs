// Stand-in for the Unity player (headless): builds the first scene as the host would ("UI Root" with
// the NGUI root and camera, "Camera", and the game's start component) and runs frames until
// Application.Quit or the end of standard input. Standard input stands in for the touch screen: one
// typed touch command a line (screen, click NAME, type NAME TEXT, drag X1 Y1 X2 Y2, quit).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        // How long the player lets the game run after each typed command, as a person would look first.
        static readonly float s_fPause = float.Parse(Environment.GetEnvironmentVariable("GAMECLIENT_TOUCH_PAUSE") ?? "1", System.Globalization.CultureInfo.InvariantCulture);

        public static void BuildFirstScene()
        {
            GameObject uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<UICamera>();
            new GameObject("Camera").AddComponent<Camera>();
            new GameObject("GameStart").AddComponent<GameStart>();
        }

        public static void Main(string[] args)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            BuildFirstScene();
            while (!EngineLoop.QuitRequested && !lines.IsCompleted)
            {
                string command;
                if (lines.TryTake(out command))
                {
                    string output = TouchScreen.Execute(command);
                    if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
                    EngineLoop.RunFor(s_fPause);
                }
                else
                {
                    EngineLoop.RunFor(EngineLoop.FrameSeconds);
                }
            }
            EngineLoop.SendApplicationQuit();
        }
    }
}
