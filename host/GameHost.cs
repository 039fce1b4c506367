// The start: does Unity's part for the game. It builds the main scene's root objects, adds
// ApplicationInit, runs frames and takes a player's typed commands (see README, "The start").
using System;
using System.Globalization;
using System.IO;
using Alsanor.RoadToGlory;
using Assets.Sources.UI.LoadingIndicator;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace RoadToGlory.Host
{
    public class GameHost
    {
        public const float FrameTime = 1f / 30f;

        public ApplicationInit Init { get; private set; }

        public void Start(string dataPath)
        {
            Directory.CreateDirectory(dataPath);
            HeadlessPlayer.Init(dataPath);

            new GameObject("AudioContainer");
            var canvas = new GameObject("Canvas");
            canvas.SetActive(false);
            canvas.AddComponent<Canvas>();
            Init = canvas.AddComponent<ApplicationInit>();
            Init._rootTransform = Layer(canvas, "Root");
            Init._navigationTransform = Layer(canvas, "Navigation");
            Init._headerTransform = Layer(canvas, "Header");
            Init._popUpTransform = Layer(canvas, "PopUp");
            Init._notificationTransform = Layer(canvas, "Notification");

            var indicator = new GameObject("LoadingIndicator");
            indicator.transform.SetParent(canvas.transform, false);
            Init._loadingIndicator = indicator.AddComponent<LoadingIndicator>();
            Init._loadingIndicator.CanvasGroup = indicator.AddComponent<CanvasGroup>();
            Init._loadingIndicator.Circle = Child(indicator, "Circle").AddComponent<Image>();
            Init._loadingIndicator.Ball = Child(indicator, "Ball").AddComponent<Image>();

            canvas.SetActive(true);
            RunFrames(1);
        }

        private static RectTransform Layer(GameObject canvas, string name)
        {
            var layer = Child(canvas, name);
            layer.AddComponent<GraphicRaycaster>();
            return (RectTransform)layer.transform;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        public void RunFrames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                HeadlessPlayer.Frame(FrameTime);
            }
        }

        public void Wait(float seconds)
        {
            var frames = (int)Math.Ceiling(seconds / FrameTime);
            for (var i = 0; i < frames; i++)
            {
                HeadlessPlayer.Frame(FrameTime);
                System.Threading.Thread.Sleep(2);
            }
        }

        // Runs one typed command; returns what it prints.
        public string Execute(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return "";
            }
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                return Run(parts[0], rest);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return "failed: " + exception.Message;
            }
        }

        private string Run(string command, string rest)
        {
            string result;
            switch (command)
            {
                case "screen":
                    return string.Join(Environment.NewLine, HeadlessInput.Screen());
                case "click":
                    result = HeadlessInput.Click(rest) ? "ok" : "nothing to click at " + rest;
                    break;
                case "type":
                    var words = rest.Split(new[] { ' ' }, 2);
                    result = HeadlessInput.Type(words[0], words.Length > 1 ? words[1] : "") ? "ok" : "no input field at " + words[0];
                    break;
                case "drag":
                    var ends = rest.Split(new[] { ' ' }, 2);
                    result = ends.Length == 2 && HeadlessInput.Drag(ends[0], ends[1].Trim()) ? "ok" : "cannot drag " + rest;
                    break;
                case "back":
                    HeadlessPlayer.PressKey(KeyCode.Escape);
                    result = "ok";
                    break;
                case "pause":
                    HeadlessPlayer.SetPaused(true);
                    result = "ok";
                    break;
                case "resume":
                    HeadlessPlayer.SetPaused(false);
                    result = "ok";
                    break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "ok";
                default:
                    return "unknown command: " + command;
            }
            Wait(0.5f);
            return result;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var dataPath = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ROADTOGLORY_DATA") ?? Path.Combine("run", "data");
            var host = new GameHost();
            host.Start(Path.GetFullPath(dataPath));
            var input = new System.Collections.Concurrent.BlockingCollection<string>();
            var reader = new System.Threading.Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                {
                    input.Add(read);
                }
                input.Add("quit");
            }) { IsBackground = true };
            reader.Start();
            // Runs until the player types quit or the game asks to quit (the exit prompt's Quit). The lines typed so far are
            // answered before the next frame, so that nothing a frame logs comes between a command's answer and the next command.
            while (!Application.QuitRequested)
            {
                while (!Application.QuitRequested && input.TryTake(out var line))
                {
                    if (line.Trim() == "quit")
                    {
                        return 0;
                    }
                    Console.WriteLine(host.Execute(line));
                }
                host.Wait(GameHost.FrameTime);
            }
            return 0;
        }
    }
}
