/*
 * Declares a settable user name, ID, statistics, league level and day of season. It also declares
 * read-only client, build, platform, device and device ID strings, plus an existence check and
 * FTUE check and completion.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.User
{
    public interface IUserController
    {
        string userName{ get; set; }

        string userID { get; set; }

        string clientVersion { get; }

        string buildVersion { get; }

        string clientPlatform { get; }

        string clientDevice { get; }

        string deviceID { get; }

        UserStatistics statistics { get; set; }

		bool DoesUserExist();
		bool IsFTUE();
        void CompleteFTUE();

        int LeagueLevel { get; set; }

        int DayOfSeason { get; set; }
    }
}
