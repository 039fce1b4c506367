/*
 * Holds the local user's identity and device facts, reading the user name and id lazily from
 * injected storage and writing them back whenever they are set. Setting either one to null or
 * empty removes its stored key instead of saving it. The other properties read the build bundle,
 * Unity's SystemInfo and a device id, and the first-time-user flow is tracked only by whether the
 * FTUE_COMPLETE key exists.
 */
using Alsanor.DeviceInfo;
using UnityEngine;
using Alsanor.RoadToGlory.Models;
using Alsanor.RoadToGlory.Persistance;

namespace Alsanor.RoadToGlory.User
{
    public class UserController : IUserController
    {
        [Inject]
        public IBaconStorage Storage { get; set; }

        private const string UserNamePath = "USER_NAME__TESTPATH";
        private const string UserIdPath = "USER_ID__TESTPATH";
        private const string FtueComplete = "FTUE_COMPLETE";

        private string _userName;
        private string _userId;

        public string userName
        {
            get
            {
                // A missing stored name leaves the field null, so each later read goes to storage
                // again.
                if (_userName == null)
                {
                    LoadPersistedUserName();
                }
                return _userName;
            }

            set
            {
                _userName = value;

                if (string.IsNullOrEmpty(_userName))
                {
                    DeleteUserName();
                }
                else
                {
                    PersistUserName();
                }
            }
        }

        public string userID
        {
            get
            {
                // An absent id becomes empty, and because empty also triggers loading, storage is
                // checked on every read until an id is saved.
                if (string.IsNullOrEmpty(_userId))
                {
                    LoadPersistedUserID();
                }
                return _userId;
            }

            set
            {
                _userId = value;

                if (string.IsNullOrEmpty(_userId))
                {
                    DeleteUserId();
                }
                else
                {
                    PersistUserID();
                }
            }
        }

        public UserStatistics statistics { get; set; }

        public string clientVersion
        {
            get { return Bundle.version; }
        }

        public string buildVersion
        {
            get { return Bundle.build;}
        }

        public string clientDevice
        {
            get { return SystemInfo.deviceModel; }
        }

        public string deviceID
        {
            get { return Alsanor.DeviceInfo.DeviceId.uniqueIdentifier; }
        }

        public string clientPlatform
        {
            // A fixed value; it does not read the running platform.
            get { return "Android"; }
        }

        public bool DoesUserExist()
        {
            // Checks only that the id key exists, not what it contains.
            return Storage.Exists(UserIdPath);
        }

        public bool IsFTUE()
        {
            // FTUE stays active until CompleteFTUE stores the key; the saved value 1 is never read
            // back here.
            return !Storage.Exists(FtueComplete);
        }

        public void CompleteFTUE()
        {
            Storage.SaveInt(FtueComplete, 1, true);
        }

        public int LeagueLevel { get; set; }
        public int DayOfSeason { get; set; }

        private void DeleteUserId()
        {
            Storage.Delete(UserIdPath);
        }

        private void PersistUserID()
        {
            Storage.SaveText(UserIdPath, _userId, true);
        }

        private void LoadPersistedUserID()
        {
            if (Storage.Exists(UserIdPath))
            {
                _userId = Storage.LoadText(UserIdPath);
            }
            else
            {
                _userId = string.Empty;
            }
        }

        private void DeleteUserName()
        {
            Storage.Delete(UserNamePath);
        }

        private void PersistUserName()
        {
            Storage.SaveText(UserNamePath, _userName, true);
        }

        private void LoadPersistedUserName()
        {
            if (Storage.Exists(UserNamePath))
            {
                _userName = Storage.LoadText(UserNamePath);
            }
        }
    }
}
