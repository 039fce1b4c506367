using System;
using System.Globalization;
using Alsanor.RoadToGlory.Util;
using UnityEngine;

namespace Alsanor.RoadToGlory.AppRating
{
    public class AppRatingInfo : IAppRatingInfo
    {
        private const string RatedKey = "app_rating_rated";
        private const string PostponedKey = "app_rating_postponed_date";

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        public DateTime PostponedDate
        {
            get
            {
                if (!PlayerPrefs.HasKey(PostponedKey))
                {
                    return DateTime.MinValue;
                }
                return new DateTime(long.Parse(PlayerPrefs.GetString(PostponedKey), CultureInfo.InvariantCulture));
            }
        }

        public bool HasAlreadyRatedApp()
        {
            return PlayerPrefs.GetInt(RatedKey, 0) == 1;
        }

        public void PersistAppHasBeenRated()
        {
            PlayerPrefs.SetInt(RatedKey, 1);
            PlayerPrefs.Save();
        }

        public void PostponeAppRating()
        {
            PlayerPrefs.SetString(PostponedKey, TimeUtil.CurrentTime.Ticks.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
        }
    }
}
