using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Alsanor.RoadToGlory.Announcer;
using Alsanor.RoadToGlory.Game;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.Strange.Mediators;

namespace Alsanor.RoadToGlory.UI.Simulation
{
    public class SimulationMediator : Mediator<SimulationView>, ITickable
    {
        private const int MaxCommentaryLines = 3;

        [Inject] public ITickEngine TickEngine { get; set; }
        [Inject] public ISimpleAnnouncer SimpleAnnouncer { get; set; }

        public event Action<GameEvent> OnGameEventProcessed;

        private string _matchId;
        private SimulationResultsVO _results;
        private List<GameEvent> _history = new List<GameEvent>();
        private Team _homeTeam;
        private Team _awayTeam;
        private bool _hasCommentary;
        private readonly List<GameObject> _commentaryLines = new List<GameObject>();

        private int _nextEventIndex;
        private int _lastTickId;
        private float _tickLength;
        private float _elapsed;
        private int _speed;
        private bool _ticking;
        private int _lastFrame = -1;

        public int CurrentTickId { get; private set; }

        public override void OnViewWillDisappear()
        {
            base.OnViewWillDisappear();
            StopTicking();
        }

        public void SetPayload(SimulationResultsVO results)
        {
            _results = results;
            _history = results == null || results.history == null
                ? new List<GameEvent>()
                : results.history.OrderBy(x => x.TickId).ToList();
            _lastTickId = Math.Max(Constants.TOTAL_SIMULATION_TICKS, _history.Count > 0 ? _history[_history.Count - 1].TickId : 0);
        }

        public void Initialize(string matchId, SimulationResultsVO results)
        {
            _matchId = matchId;
            SetPayload(results);
            _speed = 0;
            _tickLength = Constants.SIM_DELAY;
            ResetSimulation();
        }

        public void SetTeams(Team home, Team away)
        {
            _homeTeam = home;
            _awayTeam = away;
            _hasCommentary = false;
            if (_results == null || home == null || away == null)
            {
                return;
            }
            try
            {
                SimpleAnnouncer.Setup(_history, home, away, _results.home.tactic, _results.away.tactic);
                _hasCommentary = true;
            }
            catch (Exception e)
            {
                Debug.LogError("No commentary for match " + _matchId + ": " + e.Message);
            }
        }

        // The live match: the events before tickId at once, then one tick each live tick length.
        public void StartMatchFromTickId(int tickId)
        {
            ResetSimulation();
            _tickLength = (float)Constants.LIVE_MATCH_DURATION_IN_SECONDS / Constants.TOTAL_SIMULATION_TICKS;
            GameEvent last = null;
            while (_nextEventIndex < _history.Count && _history[_nextEventIndex].TickId < tickId)
            {
                last = _history[_nextEventIndex++];
                RaiseGameEventProcessed(last);
            }
            if (last != null)
            {
                view.SetBallPosition(last.Ball);
            }
            CurrentTickId = Math.Max(0, tickId - 1);
            ChangeSpeed(1);
        }

        public void ChangeSpeed(int speed)
        {
            _speed = Math.Max(0, speed);
            if (_speed > 0 && CurrentTickId < _lastTickId)
            {
                StartTicking();
            }
        }

        public void RestartSimulation()
        {
            ResetSimulation();
            ChangeSpeed(_speed);
        }

        public void Tick(float delta, float totalDuration)
        {
            if (_speed <= 0 || Time.frameCount == _lastFrame)
            {
                return;
            }
            _lastFrame = Time.frameCount;
            _elapsed += delta * _speed;
            while (_elapsed >= _tickLength && CurrentTickId < _lastTickId)
            {
                _elapsed -= _tickLength;
                ProcessTick(CurrentTickId + 1);
            }
            if (CurrentTickId >= _lastTickId)
            {
                StopTicking();
            }
        }

        private void ProcessTick(int tickId)
        {
            CurrentTickId = tickId;
            while (_nextEventIndex < _history.Count && _history[_nextEventIndex].TickId <= tickId)
            {
                GameEvent gameEvent = _history[_nextEventIndex++];
                view.MoveBall(gameEvent.IsHomeTeam, gameEvent.Ball, _tickLength, true);
                RaiseGameEventProcessed(gameEvent);
            }
            if (_hasCommentary)
            {
                ShowCommentary(SimpleAnnouncer.GetCommentaryForTickId(tickId), tickId);
            }
        }

        private void RaiseGameEventProcessed(GameEvent gameEvent)
        {
            if (OnGameEventProcessed != null)
            {
                OnGameEventProcessed(gameEvent);
            }
        }

        private void ShowCommentary(List<SimCommentary> commentaries, int tickId)
        {
            if (commentaries == null)
            {
                return;
            }
            foreach (SimCommentary commentary in commentaries)
            {
                if (!commentary.IsGoal)
                {
                    _commentaryLines.Add(AddLine(view.SimCommentaryRoot, "Commentary", commentary.Commentary));
                    continue;
                }
                Team team = commentary.IsHome ? _homeTeam : _awayTeam;
                string goal = localization.GetText("live_match_goal") + " " + team.name;
                _commentaryLines.Add(AddLine(view.SimCommentaryRoot, "Commentary", goal));
                int minute = Mathf.CeilToInt(90 * tickId / (float)Constants.TOTAL_SIMULATION_TICKS);
                AddLine(view.KeyMoments.transform, "KeyMoment", minute + "' " + goal);
            }
            while (_commentaryLines.Count > MaxCommentaryLines)
            {
                UnityEngine.Object.Destroy(_commentaryLines[0]);
                _commentaryLines.RemoveAt(0);
            }
            view.SimCommentaryShadow.gameObject.SetActive(_commentaryLines.Count > 0);
        }

        private static GameObject AddLine(Transform parent, string name, string text)
        {
            var line = new GameObject(name);
            line.AddComponent<TextMeshProUGUI>().text = text;
            line.transform.SetParent(parent, false);
            return line;
        }

        private void ResetSimulation()
        {
            CurrentTickId = 0;
            _nextEventIndex = 0;
            _elapsed = 0;
            view.Reset();
            _commentaryLines.ForEach(UnityEngine.Object.Destroy);
            _commentaryLines.Clear();
            view.SimCommentaryShadow.gameObject.SetActive(false);
        }

        private void StartTicking()
        {
            if (!_ticking)
            {
                _ticking = true;
                TickEngine.Add(this);
            }
        }

        private void StopTicking()
        {
            if (_ticking)
            {
                _ticking = false;
                TickEngine.Remove(this);
            }
        }
    }
}
