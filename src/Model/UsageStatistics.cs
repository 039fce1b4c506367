using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Alsanor.RoadToGlory.Model
{
    public class UsageStatistics : IUsageStatistics
    {
        private const string StorageKey = "usage_statistics";
        private const string DateFormat = "yyyyMMdd";
        private const int KeptDays = 60;

        private readonly SortedDictionary<string, int[]> _days = new SortedDictionary<string, int[]>();

        public UsageStatistics()
        {
            foreach (var entry in PlayerPrefs.GetString(StorageKey, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(':');
                _days[parts[0]] = new[] { int.Parse(parts[1]), int.Parse(parts[2]) };
            }
        }

        public int NumberOfConsecutiveTeamDrills
        {
            get { return ConsecutiveDays(day => day[1] > 0); }
        }

        public int NumberOfConsecutiveGameStarts
        {
            get { return ConsecutiveDays(day => day[0] > 0); }
        }

        public void GameStart()
        {
            Today()[0]++;
            Save();
        }

        public void TeamDrillApplied()
        {
            Today()[1]++;
            Save();
        }

        public bool HasConsecutiveSessionsPerDay(int numberOfDays, int numberOfSessions)
        {
            return ConsecutiveDays(day => day[0] >= numberOfSessions) >= numberOfDays;
        }

        public void Clear()
        {
            _days.Clear();
            Save();
        }

        private int[] Today()
        {
            var key = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
            int[] day;
            if (!_days.TryGetValue(key, out day))
            {
                day = new int[2];
                _days[key] = day;
            }
            return day;
        }

        private int ConsecutiveDays(Func<int[], bool> counts)
        {
            int result = 0;
            var date = DateTime.Now.Date;
            int[] day;
            while (_days.TryGetValue(date.ToString(DateFormat, CultureInfo.InvariantCulture), out day) && counts(day))
            {
                result++;
                date = date.AddDays(-1);
            }
            return result;
        }

        private void Save()
        {
            while (_days.Count > KeptDays)
            {
                _days.Remove(_days.Keys.First());
            }
            PlayerPrefs.SetString(StorageKey, string.Join(";", _days.Select(x => x.Key + ":" + x.Value[0] + ":" + x.Value[1])));
            PlayerPrefs.Save();
        }
    }
}
