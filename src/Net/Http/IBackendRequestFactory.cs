/*
 * Builds a BackendRequest for each backend action: user setup, events, config, league and
 * schedule, matches, transfers, purchases, sponsors, player care and auctions. Actions that send
 * data take a body string, and the others take an id, a sku, a path or a competition type, or
 * nothing at all.
 */
using Alsanor.RoadToGlory.Parser;

namespace Alsanor.RoadToGlory.Net.Http {
    public interface IBackendRequestFactory {
        /// <summary>
        /// InitUser takes no input, while joining and both setup calls carry a body string prepared
        /// by the caller.
        /// </summary>
        BackendRequest InitUser();
        BackendRequest JoinUser(string body);
        BackendRequest SetupNewUser(string body);
        BackendRequest SetupUser (string body);
        BackendRequest GetEvents();

        BackendRequest ConsumeEvent(string eventId);

        /// <summary>
        /// One of two cheat requests, the other being CheatSchedulePracticeMatch.
        /// </summary>
        BackendRequest PostCheat(string body);

        /// <summary>
        /// Tactics are posted together with a schedule id as well as a body.
        /// </summary>
        BackendRequest PostTactics(string scheduleID, string body);
        BackendRequest PostTeamCondition(string path, string body);

        /// <summary>
        /// These two take a subpath, so one method can address several player or team endpoints.
        /// </summary>
        BackendRequest PostToPlayer(string subpath, string body);
        BackendRequest PostToTeam(string subpath, string body);

        /// <summary>
        /// Config is fetched by a SHA-1 key string. GetConfigSha1 and GetConfigVersion are separate
        /// requests further down.
        /// </summary>
        BackendRequest GetConfig (string sha1Key);
        BackendRequest GetLeague ();
        BackendRequest GetSchedule();
        BackendRequest GetMarketPlayers();
        BackendRequest GetPremiumPlayers();
        BackendRequest GetMatchDataCollectRewards(string matchId);
        BackendRequest GetMatchData(string matchId);
        BackendRequest GetPracticeMatchCandidates ();
        BackendRequest GetUserProfileData (string body);
        BackendRequest SetPracticeMatch(Models.CompetitionType type);
        /// <summary>
        /// The match time is passed as a long Unix time value.
        /// </summary>
        BackendRequest CheatSchedulePracticeMatch (Models.CompetitionType type, long matchTimeInUnixTime);
        /// <summary>
        /// The product to purchase is identified by its sku string.
        /// </summary>
        BackendRequest PurchaseProduct(string sku);
        BackendRequest CollectMerchandise ();
        BackendRequest JoinLobby(string body);
        BackendRequest ClaimPlayer(string body);

        BackendRequest RestoreTeamCondition();
        BackendRequest ApplyConditionPacksToPlayer (string body);
        BackendRequest SignSponsor(string body);
        BackendRequest SkipSponsor(string body);
        BackendRequest CollectSponsor();

        BackendRequest HirePlayer(string body);
        BackendRequest HealPlayer(string body);
        BackendRequest ApplyKitCustomizations(string body);

        BackendRequest GetPracticeUserProfileData(string body);
        BackendRequest GetConfigVersion();

        BackendRequest GetConfigSha1();

        BackendRequest GetAuctionEvents();

        BackendRequest DismissAuctionEvent(string eventId);

        BackendRequest GetReceiptStatus(string body);

        BackendRequest GetReleasePlayerInfo (string body);

        BackendRequest SellPlayer(string body);

        BackendRequest UncoverTrainingCards(string body);
    }
}
