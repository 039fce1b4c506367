using System;
using LitJson;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Net.Http
{
    public class BackendRequestFactory : IBackendRequestFactory
    {
        const string Get = "GET";
        const string Post = "POST";
        const string EmptyBody = "{}";

        [Inject]
        public IBackendHost BackendHost { get; set; }

        public BackendRequest InitUser() { return Create(Get, "/user"); }
        public BackendRequest JoinUser(string body) { return Create(Post, "/user/join", body); }
        public BackendRequest SetupNewUser(string body) { return Create(Post, "/user/new", body); }
        public BackendRequest SetupUser(string body) { return Create(Post, "/user/setup", body); }
        public BackendRequest ApplyKitCustomizations(string body) { return Create(Post, "/user/customization", body); }

        public BackendRequest GetEvents() { return Create(Get, "/events"); }
        public BackendRequest ConsumeEvent(string eventId) { return Create(Post, "/events/" + Escape(eventId) + "/consume"); }

        public BackendRequest PostCheat(string body) { return Create(Post, "/cheat", body); }

        public BackendRequest CheatSchedulePracticeMatch(CompetitionType type, long matchTimeInUnixTime)
        {
            var body = new JsonData();
            body["competition_type"] = type.ToString();
            body["match_time"] = matchTimeInUnixTime;
            return Create(Post, "/cheat/practice", body.ToJson());
        }

        public BackendRequest PostTactics(string scheduleID, string body) { return Create(Post, "/schedules/" + Escape(scheduleID) + "/setup", body); }
        public BackendRequest PostTeamCondition(string path, string body) { return Create(Post, "/team/" + path, body); }
        public BackendRequest PostToPlayer(string subpath, string body) { return Create(Post, "/player/" + subpath, body); }
        public BackendRequest PostToTeam(string subpath, string body) { return Create(Post, "/team/" + subpath, body); }

        public BackendRequest GetConfig(string sha1Key)
        {
            var request = Create(Get, "/config/" + Escape(sha1Key));
            request.Host = BackendHost.ConfigUrl;
            return request;
        }

        public BackendRequest GetConfigVersion() { return Create(Get, "/config/version"); }
        public BackendRequest GetConfigSha1() { return Create(Get, "/config/sha1"); }

        public BackendRequest GetLeague() { return Create(Get, "/league"); }
        public BackendRequest GetSchedule() { return Create(Get, "/schedules"); }
        public BackendRequest GetMatchData(string matchId) { return Create(Get, "/matches/" + Escape(matchId)); }
        public BackendRequest GetMatchDataCollectRewards(string matchId) { return Create(Post, "/matches/" + Escape(matchId) + "/collect"); }

        public BackendRequest GetPracticeMatchCandidates() { return Create(Get, "/practice/candidates"); }

        public BackendRequest SetPracticeMatch(CompetitionType type)
        {
            var body = new JsonData();
            body["competition_type"] = type.ToString();
            return Create(Post, "/practice/schedule", body.ToJson());
        }

        // Its callers hand the practice match's id.
        public BackendRequest GetPracticeUserProfileData(string body) { return Create(Get, "/practice/" + Escape(body) + "/profiles"); }
        public BackendRequest GetUserProfileData(string body) { return Create(Post, "/profiles", body); }

        public BackendRequest GetMarketPlayers() { return Create(Get, "/market/bidding"); }
        public BackendRequest GetPremiumPlayers() { return Create(Get, "/market/premium"); }
        public BackendRequest HirePlayer(string body) { return Create(Post, "/market/premium/hire", body); }

        public BackendRequest JoinLobby(string body) { return Create(Post, "/auctions/join", body); }
        public BackendRequest ClaimPlayer(string body) { return Create(Post, "/auctions/claim", body); }
        public BackendRequest GetAuctionEvents() { return Create(Get, "/auctions/events"); }
        public BackendRequest DismissAuctionEvent(string eventId) { return Create(Post, "/auctions/events/" + Escape(eventId) + "/dismiss"); }

        // Its callers hand the JSON payload with the product's id.
        public BackendRequest PurchaseProduct(string sku) { return Create(Post, "/shop/purchase", sku); }
        public BackendRequest GetReceiptStatus(string body) { return Create(Post, "/payments/validate", body); }

        public BackendRequest CollectMerchandise() { return Create(Post, "/team/collect_merchandise"); }
        public BackendRequest RestoreTeamCondition() { return Create(Post, "/team/restore_condition"); }
        public BackendRequest ApplyConditionPacksToPlayer(string body) { return Create(Post, "/player/restore_condition", body); }
        public BackendRequest HealPlayer(string body) { return Create(Post, "/player/heal", body); }
        public BackendRequest GetReleasePlayerInfo(string body) { return Create(Post, "/player/release_info", body); }
        public BackendRequest SellPlayer(string body) { return Create(Post, "/player/sell", body); }
        public BackendRequest UncoverTrainingCards(string body) { return Create(Post, "/cards/uncover", body); }

        public BackendRequest SignSponsor(string body) { return Create(Post, "/sponsors/sign", body); }
        public BackendRequest SkipSponsor(string body) { return Create(Post, "/sponsors/skip", body); }
        public BackendRequest CollectSponsor() { return Create(Post, "/sponsors/collect"); }

        BackendRequest Create(string method, string path, string body = null)
        {
            if (method == Post && string.IsNullOrEmpty(body))
            {
                body = EmptyBody;
            }
            return new BackendRequest(BackendHost.Url, method, path, body) { ResponseRequiresSignature = true };
        }

        static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
