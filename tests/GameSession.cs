// Test helpers: the game server stand-in as a process of its own on a free port of this machine, and the
// game started in this process through the host, as a player starts it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RoadToGlory.Host;
using UnityEngine.Headless;
using Xunit;

namespace RoadToGlory.Tests
{
    [CollectionDefinition("game", DisableParallelization = true)]
    public class GameCollection
    {
    }

    public sealed class GameSession : IDisposable
    {
        private Process _server;
        private int _port;

        public string ServerData { get; }
        public string DataPath { get; }
        public GameHost Host { get; private set; }

        public GameSession()
        {
            var root = Path.Combine(Path.GetTempPath(), "rtg-test-" + Guid.NewGuid().ToString("N"));
            ServerData = Path.Combine(root, "server");
            DataPath = Path.Combine(root, "phone");
            Directory.CreateDirectory(ServerData);
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
            {
                File.Copy(file, Path.Combine(ServerData, Path.GetFileName(file)));
            }
            StartServer();
        }

        public void StartServer(string options = "")
        {
            // A restart keeps the port and the user's state, as a server that comes back does; options go on its command line.
            if (_port == 0)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                _port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
            }
            var state = Path.Combine(ServerData, "state.json");
            var info = new ProcessStartInfo("dotnet", $"GameServer.dll {_port} --data \"{ServerData}\" --state \"{state}\" {options}")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            var listening = new ManualResetEventSlim();
            _server = Process.Start(info);
            _server.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.Contains("listening"))
                {
                    listening.Set();
                }
            };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();
            Environment.SetEnvironmentVariable("ROADTOGLORY_BACKEND_URL", "http://127.0.0.1:" + _port);
            if (listening.Wait(TimeSpan.FromSeconds(20)))
            {
                return;
            }
            throw new InvalidOperationException("the game server stand-in did not start");
        }

        public void StopServer()
        {
            if (_server != null && !_server.HasExited)
            {
                _server.Kill();
                _server.WaitForExit();
            }
        }

        // Starts the game on this session's data folder, as a player does, and runs its first seconds.
        public GameHost Start(float seconds = 4f)
        {
            HeadlessPlayer.Reset();
            Host = new GameHost();
            Host.Start(DataPath);
            Host.Wait(seconds);
            return Host;
        }

        // A player who finished the onboarding on this installation: the server holds his user, the phone his
        // id and the finished onboarding, kept through the game's own storage.
        public void JoinedPlayer(string teamName = "Glory Town")
        {
            string answer;
            using (var client = new System.Net.Http.HttpClient())
            {
                var body = new System.Net.Http.StringContent("{\"team_name\":\"" + teamName + "\"}");
                answer = client.PostAsync(Environment.GetEnvironmentVariable("ROADTOGLORY_BACKEND_URL") + "/user/new", body).Result.Content.ReadAsStringAsync().Result;
            }
            HeadlessPlayer.Reset();
            HeadlessPlayer.Init(DataPath);
            var storage = new Alsanor.RoadToGlory.Persistance.BaconStorage();
            storage.SaveText("USER_ID__TESTPATH", (string)LitJson.JsonMapper.ToObject(answer)["user_id"], true);
            storage.SaveInt("FTUE_COMPLETE", 1, true);
        }

        // The joined player's start (what prepare sets up comes before it), past the closing notice that the config's
        // past shutdown date shows.
        public void StartJoined(Action prepare = null)
        {
            JoinedPlayer();
            prepare?.Invoke();
            Start();
            WaitFor("GameStopped(Clone)/ContinueButton");
            Do("click Canvas/PopUp/GameStopped(Clone)/ContinueButton");
        }

        // A new player's first steps: the coach's intro tapped through, then the team's name typed and saved.
        public void NameTeam(string name)
        {
            const string popup = "Canvas/PopUp/ModalSubmitTeamName(Clone)/";
            WaitFor(popup + "InformationTransform/ContinueButton");
            Do("click " + popup + "InformationTransform/ContinueButton", "click " + popup + "InformationTransform/ContinueButton",
                "type " + popup + "SubmitTeamNameTransform/TeamNameInputField " + name, "click " + popup + "SubmitTeamNameTransform/SubmitButton");
        }

        public string Screen()
        {
            return Host.Execute("screen");
        }

        // Runs frames until the screen shows the text (the server answers in real time), at most 20 seconds.
        public string WaitFor(string text)
        {
            var screen = Screen();
            WaitUntil(() => (screen = Screen()).Contains(text));
            return screen;
        }

        public void WaitGone(string text)
        {
            WaitUntil(() => !Screen().Contains(text));
        }

        // Runs frames until the condition holds, at most 20 seconds.
        public void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Host.Wait(0.2f);
                Thread.Sleep(20);
            }
        }

        // The game's own instance of T, as its injection binder hands it out.
        public T Get<T>()
        {
            return Host.Init.InjectionBinder.GetInstance<T>();
        }

        public string Do(params string[] commands)
        {
            return string.Join(Environment.NewLine, commands.Select(Run));
        }

        // A click is tried again for a moment while nothing takes it (a view in its opening transition does not yet).
        private string Run(string command)
        {
            var watch = Stopwatch.StartNew();
            var result = Host.Execute(command);
            while (command.StartsWith("click ") && result != "ok" && watch.Elapsed < TimeSpan.FromSeconds(3))
            {
                Thread.Sleep(50);
                result = Host.Execute(command);
            }
            return result;
        }

        public void Dispose()
        {
            HeadlessPlayer.Reset();
            // A payment that a test set and no purchase took is not carried into the next test.
            Alsanor.Services.InAppPurchase.StubStore.PayNextPurchase = false;
            StopServer();
        }

        // A request to the game server stand-in (a test reading or preparing what the server holds); the answer's body.
        public string Server(string path, string body = null)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                var url = Environment.GetEnvironmentVariable("ROADTOGLORY_BACKEND_URL") + path;
                var answer = body == null ? client.GetAsync(url).Result : client.PostAsync(url, new System.Net.Http.StringContent(body)).Result;
                return answer.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
