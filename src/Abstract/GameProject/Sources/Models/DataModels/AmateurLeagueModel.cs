/*
 * Remembers which amateur match tasks the player has already viewed, and holds the amateur match
 * data for each task. The viewed list is loaded from storage after injection and written back
 * whenever a new task is marked. The match dictionary is not saved by this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.LiveMatch;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Models {

    public class AmateurLeagueModel : IAmateurLeagueModel {

        #region IAmateurLeagueModel impl

        private const string STORAGE_KEY = "viewed_amateur_matches";

        [Inject]
        public  IBaconStorage Storage            { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        [Inject]
        public ITaskManager TaskManager { get; set; }

        [Inject]
        public IMatchScheduleFacade MatchScheduleFacade { get; set; }

        [Inject]
        public ILiveMatchObserverFacade LiveMatchObserver { get; set; }

        /// <summary>
        /// Keyed by task; the setter replaces the whole dictionary.
        /// </summary>
        private Dictionary<TaskType, AmateurMatchData> _matches = new Dictionary<TaskType, AmateurMatchData>();

        public Dictionary<TaskType, AmateurMatchData> Matches {
            get { return _matches; }
            set { _matches = value;}
        }

        private List<TaskType> _viewedMatches = new List<TaskType>();

        [PostConstruct]
        public void PostConstruct() {
            LoadPersistedViewedState();
        }

        public bool HasViewedMatchForTask(TaskType task) {
            return _viewedMatches.Contains(task);
        }

        public void SetMatchForTaskViewed(TaskType task) {
            // Marking an already viewed task does nothing, so the list holds no duplicates and is
            // not saved again.
            if(!HasViewedMatchForTask(task)) {
                _viewedMatches.Add(task);
                PersistViewedState();
            }
        }

        public void LoadPersistedViewedState() {
            // Without a stored entry, the empty list from the field initializer remains.
            if (Storage.Exists(STORAGE_KEY)) {
                _viewedMatches = Storage.Load<List<TaskType>> (STORAGE_KEY);
            }
        }

        #endregion

        private void PersistViewedState() {
            // The full list is written on each call.
            Storage.Save(STORAGE_KEY, _viewedMatches, true);
        }
    }

    public class AmateurMatchData {
        public PostMatchVO PostMatchData;
        public GridPoint InjuredPlayerPosition;
    }
}
