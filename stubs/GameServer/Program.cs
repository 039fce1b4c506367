// Stand-in for the game's backend server: answers the paths that BackendRequestFactory builds from data files and keeps the user's game state.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Program
    {
        // The same secret and canonical string as the game's SignatureBuilder.
        const string SharedSecret = "<SHARED_SECRET>";

        static string _dataDir;
        static string _stateFile;
        static string _minClientVersion;
        static JObject _user;
        static readonly HashSet<string> Consumed = new HashSet<string>();
        static readonly List<JToken> Bids = new List<JToken>();
        static readonly Dictionary<string, JToken> Setups = new Dictionary<string, JToken>();

        public static int Main(string[] args)
        {
            var port = 5080;
            _dataDir = Path.Combine(AppContext.BaseDirectory, "data");
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) _dataDir = args[++i];
                else if (args[i] == "--state" && i + 1 < args.Length) _stateFile = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--min-client-version" && i + 1 < args.Length) _minClientVersion = args[++i];
                else if (int.TryParse(args[i], out var p)) port = p;
                else
                {
                    Console.Error.WriteLine("usage: GameServer [PORT] [--data DIR] [--state FILE] [--min-client-version VERSION]");
                    return 2;
                }
            }
            if (_stateFile != null && File.Exists(_stateFile)) _user = JObject.Parse(File.ReadAllText(_stateFile));

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Game server stand-in listening on http://127.0.0.1:{port}/ (data: {Path.GetFullPath(_dataDir)})");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (ObjectDisposedException)
                {
                    // HttpListener has already answered (411 for a POST without a length).
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    try { Answer(context, 500, new JObject { ["error"] = e.Message }); } catch (Exception) { }
                }
            }
        }

        static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            JToken body = null;
            if (!string.IsNullOrWhiteSpace(text))
            {
                try { body = JToken.Parse(text); }
                catch (JsonException) { Answer(context, 400, new JObject { ["error"] = "body is not JSON" }); return; }
            }
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            // A client older than the minimum version is told to update (426).
            var clientVersion = request.Headers["X-Client-Version"];
            var (status, answer) = _minClientVersion != null && clientVersion != null && Version.Parse(clientVersion) < Version.Parse(_minClientVersion)
                ? (426, new JObject { ["error"] = "client version too old", ["min_client_version"] = _minClientVersion })
                : Route(request.HttpMethod, segments, body);
            Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath} -> {status}");
            Answer(context, status, answer);
        }

        static (int, JToken) Route(string method, string[] s, JToken body)
        {
            var path = "/" + string.Join("/", s);
            var id = s.Length > 1 ? s[1] : null;
            if (method == "GET")
            {
                switch (path)
                {
                    case "/config/version":
                    case "/config/sha1":
                        return (200, new JObject { ["config_version"] = Sha1(File.ReadAllBytes(DataPath("config"))) });
                    case "/user": return _user == null ? NoUser() : (200, _user);
                    case "/events": return (200, Unconsumed("events", "event:"));
                    case "/auctions/events": return (200, Unconsumed("auction_events", "auction:"));
                    case "/auctions/messages": return Data("auction_messages");
                    case "/league": return Data("league");
                    case "/schedules": return (200, new JObject { ["schedule"] = Schedules() });
                    case "/market/bidding": return Data("market_bidding");
                    case "/market/premium": return State(null, "market_premium", true);
                    case "/practice/candidates": return Data("practice_candidates");
                }
                if (s.Length == 2 && s[0] == "config") return Data("config");
                if (s.Length == 2 && s[0] == "matches") return MatchData(id);
                if (s.Length == 3 && s[0] == "practice" && s[2] == "profiles")
                {
                    // The user and the opponent of that practice match.
                    return Profiles(new JArray((string)_user?["user_id"], (string)Practice(id)?["team_id"]));
                }
                return (404, new JObject { ["error"] = "unknown path " + path });
            }
            if (method != "POST") return (405, new JObject { ["error"] = "method not allowed" });

            switch (path)
            {
                case "/user/join":
                    if (!(body is JObject joined)) return (400, new JObject { ["error"] = "game state expected" });
                    // What the server changes for a join from the league level the phone sends (user_join.json: {level: changes};
                    // level 0, the amateur league of the onboarding, gets the promotion's signing bonus and the server's time of the
                    // premium market's next scouts).
                    var joinChanges = File.Exists(DataPath("user_join")) ? Data("user_join").Item2[(string)joined["league_level"] ?? string.Empty] : null;
                    // the league is the server's (the phone plays its amateur league as level 0 until it joins)
                    foreach (var own in new[] { "league_level", "day_of_season" })
                        if (_user?[own] != null) joined[own] = _user[own].DeepClone();
                    _user = joined;
                    Merge(_user, joinChanges, false);
                    return SaveUser();
                case "/user/new":
                case "/user/setup":
                    if (path == "/user/new" || _user == null)
                    {
                        var (newStatus, newUser) = Data("user_new");
                        if (newStatus != 200) return (newStatus, newUser);
                        _user = (JObject)newUser;
                    }
                    // a new player's name is not yet known: a null in the request keeps the stored one
                    if (body is JObject setup) foreach (var unset in setup.Properties().Where(p => p.Value.Type == JTokenType.Null).ToList()) unset.Remove();
                    Merge(_user, body, true);
                    return SaveUser();
                case "/user/customization":
                    if (_user == null) return NoUser();
                    if (!(_user["customization"] is JObject)) _user["customization"] = new JObject();
                    Merge((JObject)_user["customization"], body, false);
                    return SaveUser();
                case "/auctions/join":
                    // The entry costs the auction's next bid in tokens (market_bidding.json).
                    var entry = Data("market_bidding").Item2[(string)body?["player_id"] ?? string.Empty]?["next_bid_tokens"];
                    return State(Added(new JObject { ["tokens"] = -((int?)entry ?? 0) }), "auction_join", false);
                case "/market/premium/hire":
                    // The scout costs his player_cost in tokens (the stored premium market's).
                    var cost = _user?["gamestate"]?["premium_scouts"]?["players"]?[(string)body?["player_id"] ?? string.Empty]?["player_cost"];
                    var hired = Action("market_premium_hire", body, "player_id");
                    return hired.Item1 != 200 ? hired : State(Added(new JObject { ["tokens"] = -((int?)cost ?? 0) }), null, false);
                case "/auctions/bid":
                    // The bid costs its tokens; auction_bid.json's message for the request's auction answers with an id of its
                    // own, the user's bid of the request's coins and the tokens left.
                    var accepted = Data("auction_bid").Item2[(string)body?["auction_id"] ?? string.Empty];
                    if (accepted == null) return (400, new JObject { ["error"] = "nothing in auction_bid for this request" });
                    Bids.Add(body);
                    var (bidStatus, spent) = State(Added(new JObject { ["tokens"] = -((int?)body["tokens"] ?? 0) }), null, false);
                    if (bidStatus != 200) return (bidStatus, spent);
                    accepted["id"] = "bid" + Bids.Count;
                    accepted["auction_id"] = body["auction_id"];
                    accepted["tokens_left"] = spent["economy"]?["tokens"];
                    ((JArray)accepted["bids"]).Add(new JObject { ["team_id"] = _user["user_id"], ["team_name"] = _user["team_name"], ["emblem"] = _user["customization"]?["emblem"], ["coins"] = body["coins"] });
                    return (200, new JArray(accepted));
                case "/practice/schedule":
                case "/cheat/practice":
                    // The practice match of the chosen competition type; the cheat names its time.
                    var (practiceStatus, practice) = Data("practice_schedule");
                    var chosen = practiceStatus == 200 ? practice[(string)body?["competition_type"] ?? ""] : null;
                    if (chosen == null) return practiceStatus != 200 ? (practiceStatus, practice) : (400, new JObject { ["error"] = "unknown competition type" });
                    if (body["match_time"] != null) chosen["match_time"] = body["match_time"];
                    return (200, chosen);
                case "/profiles": return Profiles(body?["user_ids"] as JArray);
                case "/sponsors/sign": return Action("sponsors_sign", body, "type", "option");
                case "/sponsors/skip": return Action("sponsors_skip", body, "type", "option");
                case "/sponsors/collect":
                    var collected = State(null, null, false);
                    foreach (var signed in ((collected.Item2 as JObject)?["sponsorships"] as JObject)?.Properties().ToList() ?? new List<JProperty>())
                        collected = Action("sponsors_collect", new JObject { ["type"] = signed.Name, ["option"] = signed.Value["option"] }, "type", "option");
                    return collected;
                case "/payments/validate":
                    var (validStatus, valid) = Data("payments_validate");
                    if (validStatus != 200) return (validStatus, valid);
                    return Action("payments_validate", new JObject { ["product"] = ReceiptProduct((string)body?["receipt"]) }, "product");
                case "/shop/purchase": return Action("shop_purchase", body, "purchase_id");
                case "/player/release_info": return Data("release_info");
                case "/cards/uncover":
                    // The opened cards move from the purchases to the training cards.
                    var unopened = _user?["gamestate"]?["economy"]?["purchases"]?["training_cards"] as JArray;
                    var opened = new JArray();
                    foreach (var card in body?["cards"] as JArray ?? new JArray())
                    {
                        var bought = unopened?.FirstOrDefault(c => (string)c == (string)card);
                        if (bought == null) continue;
                        bought.Remove();
                        opened.Add(card);
                    }
                    return State(Added(new JObject { ["training_cards"] = opened }), null, false);
            }
            if (s.Length == 3 && s[0] == "events" && s[2] == "consume")
            {
                Consumed.Add("event:" + id);
                return (200, new JObject { ["status"] = "success" });
            }
            if (s.Length == 4 && s[0] == "auctions" && s[1] == "events" && s[3] == "dismiss")
            {
                var dismissed = Consumed.Add("auction:" + s[2]) ? List("auction_events").FirstOrDefault(e => (string)e["id"] == s[2]) : null;
                // A won auction's player costs the won bid's coins; a lost auction gives its tokens back.
                var payload = dismissed?["payload"];
                var claimed = Added((string)dismissed?["type"] == "auction_win"
                    ? new JObject { ["coins"] = -((int?)payload?["claim_coins"] ?? 0) }
                    : new JObject { ["tokens"] = (int?)payload?["reclaim_tokens"] ?? 0 });
                Merge(claimed, dismissed?["gamestate"], false);
                return State(claimed, null, false, true);
            }
            if (s.Length == 3 && s[0] == "matches" && s[2] == "collect")
            {
                var (status, match) = MatchData(id);
                // The match's rewards are added to the stored economy at its first collect.
                return status != 200 ? (status, match) : State(Consumed.Add("collect:" + id) ? Added(match["rewards"]) : null, match, false);
            }
            if (s.Length == 3 && s[0] == "schedules" && s[2] == "setup")
            {
                Setups[id] = body;
                var schedule = Schedules().FirstOrDefault(e => (string)e["match_id"] == id);
                return State(null, schedule == null ? null : new JObject { ["schedule"] = schedule }, false);
            }
            if (s[0] == "team" || s[0] == "player" || s[0] == "sponsors" || s[0] == "cards" || s[0] == "shop" || s[0] == "cheat"
                || path == "/auctions/claim")
            {
                // A data file named after the path (e.g. team_collect_merchandise), when there is one, is what the server changed.
                return State(body, string.Join("_", s), true);
            }
            return (404, new JObject { ["error"] = "unknown path " + path });
        }

        // The stored game state (the "gamestate" of what JoinUser sent) with the request's known sections merged in,
        // answered with an overlay from a data file (kept in the state when keep is set).
        static (int, JToken) State(JToken body, object overlay, bool keep, bool mergeAll = false)
        {
            if (_user == null) return NoUser();
            if (!(_user["gamestate"] is JObject)) _user["gamestate"] = new JObject();
            var gameState = (JObject)_user["gamestate"];
            Merge(gameState, body, !mergeAll);
            var extra = overlay as JToken ?? (overlay is string name && File.Exists(DataPath(name)) ? Data(name).Item2 : null);
            if (keep) Merge(gameState, extra, false);
            SaveUser();
            var answer = (JObject)gameState.DeepClone();
            if (!keep) Merge(answer, extra, false);
            return (200, answer);
        }

        static void Merge(JObject target, JToken source, bool knownSectionsOnly)
        {
            if (!(source is JObject values)) return;
            foreach (var property in values.Properties())
            {
                if (knownSectionsOnly && target[property.Name] == null) continue;
                if (property.Value.Type == JTokenType.Null)
                {
                    target.Remove(property.Name);
                    continue;
                }
                if (property.Value.Type == JTokenType.String && ((string)property.Value).StartsWith("$add:"))
                {
                    var sum = (target[property.Name]?.Value<double>() ?? 0) + double.Parse(((string)property.Value).Substring(5), System.Globalization.CultureInfo.InvariantCulture);
                    target[property.Name] = sum == Math.Floor(sum) ? new JValue((long)sum) : new JValue(sum);
                    continue;
                }
                if (target[property.Name] is JObject inner && property.Value is JObject && property.Name != "formation")
                    Merge(inner, property.Value, false);
                else
                    target[property.Name] = property.Value.DeepClone();
            }
        }

        // A change of the stored economy by the amounts named (e.g. {"coins": -5000}; a list of cards adds one of each), in the
        // data files' "$add:N" form, for State or Merge.
        static JObject Added(JToken amounts)
        {
            var economy = new JObject();
            foreach (var amount in (amounts as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                if (amount.Value is JArray cards)
                    economy[amount.Name] = new JObject(cards.GroupBy(c => (string)c).Select(c => new JProperty(c.Key, "$add:" + c.Count())));
                else if (amount.Value.Type == JTokenType.Integer)
                    economy[amount.Name] = "$add:" + ((long)amount.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return new JObject { ["economy"] = economy };
        }

        // An action's answer: the data file's part for the request's values of the keys (e.g. sponsors_sign.json's
        // {category: {option: changes}}), merged into the stored game state; null removes a value, "$add:N" adds N to a number.
        static (int, JToken) Action(string name, JToken body, params string[] keys)
        {
            var (status, changes) = Data(name);
            if (status != 200) return (status, changes);
            foreach (var key in keys) changes = changes is JObject part ? part[(string)body?[key] ?? string.Empty] : null;
            if (changes == null) return (400, new JObject { ["error"] = "nothing in " + name + " for this request" });
            return State(null, changes, true);
        }

        // The product id in a receipt of the purchasing stand-in (base64 of {"productId":…,"transactionId":…}).
        static string ReceiptProduct(string receipt)
        {
            try { return (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(receipt ?? string.Empty)))["productId"]; }
            catch (Exception e) when (e is FormatException || e is JsonException) { return null; }
        }

        // The profiles of profiles.json asked for (all without a list), and the stored user's own from his team and kit, with his
        // statistics, as an opponent's, from user_statistics.json.
        static (int, JToken) Profiles(JArray ids)
        {
            var asked = ids?.Select(x => (string)x).ToList();
            var (_, data) = Data("profiles");
            var profiles = new JArray(((data as JArray) ?? data["profiles"] ?? new JArray()).Where(p => asked == null || asked.Contains((string)p["team"]?["id"])));
            var state = _user?["gamestate"] as JObject;
            if (state != null && (asked == null || asked.Contains((string)_user["user_id"])))
            {
                var team = (JObject)(state["team"]?.DeepClone() ?? new JObject());
                team["id"] = _user["user_id"];
                team["name"] = _user["team_name"];
                var kit = _user["customization"] ?? state["customization"];
                if (kit != null) team["customization"] = kit.DeepClone();
                profiles.Insert(0, new JObject
                {
                    ["team"] = team,
                    ["statistics"] = Data("user_statistics").Item2,
                    ["date_created"] = _user["date_created"] ?? DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    ["league_level"] = _user["league_level"],
                });
            }
            return (200, new JObject { ["profiles"] = profiles });
        }

        static (int, JToken) SaveUser()
        {
            if (_stateFile != null && _user != null) File.WriteAllText(_stateFile, _user.ToString(Formatting.None));
            return (200, _user);
        }

        static (int, JToken) NoUser()
        {
            return (404, new JObject { ["error"] = "no user has joined" });
        }

        static (int, JToken) MatchData(string matchId)
        {
            var own = "match_" + matchId;
            if (File.Exists(DataPath(own))) return Data(own);
            // A practice match that the stand-in scheduled: the user against its opponent (profiles), not played yet.
            var practice = Practice(matchId);
            if (practice == null) return Data("match");
            var teams = (JArray)Profiles(new JArray((string)_user?["user_id"], (string)practice["team_id"])).Item2["profiles"];
            var match = new JObject { ["match_id"] = matchId, ["home_goals"] = 0, ["away_goals"] = 0, ["home_team"] = teams.First?["team"], ["away_team"] = teams.Last?["team"], ["history"] = new JArray() };
            return (200, new JObject { ["match"] = match, ["rewards"] = new JObject() });
        }

        // The practice match of practice_schedule.json with that id.
        static JToken Practice(string matchId)
        {
            var (_, practices) = Data("practice_schedule");
            return (practices as JObject)?.Properties().Select(p => p.Value).FirstOrDefault(p => (string)p["match_id"] == matchId);
        }

        // The schedule with the match setups the game saved.
        static JArray Schedules()
        {
            var (_, data) = Data("schedules");
            var list = data["schedule"] as JArray ?? new JArray();
            foreach (var entry in list)
            {
                if (Setups.TryGetValue((string)entry["match_id"], out var setup)) entry["match_setup"] = setup.DeepClone();
            }
            return list;
        }

        static JArray Unconsumed(string name, string prefix)
        {
            return new JArray(List(name).Where(e => !Consumed.Contains(prefix + (string)e["id"])));
        }

        static IEnumerable<JToken> List(string name)
        {
            var (_, list) = Data(name);
            return list as JArray ?? new JArray();
        }

        static string DataPath(string name)
        {
            return Path.Combine(_dataDir, name + ".json");
        }

        // A data file's answer; an object's "_status" sets the HTTP status.
        static (int, JToken) Data(string name)
        {
            var file = DataPath(name);
            if (!File.Exists(file)) return (404, new JObject { ["error"] = "no data file " + name });
            var data = Fill(JToken.Parse(File.ReadAllText(file)));
            var status = 200;
            if (data is JObject obj && obj["_status"] != null)
            {
                status = (int)obj["_status"];
                obj.Remove("_status");
            }
            return (status, data);
        }

        // Data files may name the present time and the stored user: "$now", "$now+SECONDS" or "$now-SECONDS" (unix seconds),
        // "$date:now+SECONDS" (an ISO date), "$user_id", "$team_name".
        static JToken Fill(JToken token)
        {
            if (token is JContainer container)
            {
                foreach (var child in container.Children().ToList())
                {
                    var value = child is JProperty property ? property.Value : child;
                    var filled = Fill(value);
                    if (!ReferenceEquals(filled, value)) value.Replace(filled);
                }
                return token;
            }
            if (token.Type != JTokenType.String) return token;
            var text = (string)token;
            if (text == "$user_id") return (string)_user?["user_id"] ?? string.Empty;
            if (text == "$team_name") return (string)_user?["team_name"] ?? string.Empty;
            var date = text.StartsWith("$date:now");
            if (!date && !text.StartsWith("$now")) return token;
            var offset = text.Substring(date ? 9 : 4);
            var time = DateTimeOffset.UtcNow.AddSeconds(offset.Length == 0 ? 0 : double.Parse(offset, System.Globalization.CultureInfo.InvariantCulture));
            return date ? (JToken)time.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ") : time.ToUnixTimeSeconds();
        }

        static void Answer(HttpListenerContext context, int status, JToken answer)
        {
            var body = answer.ToString(Formatting.None);
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            var userId = context.Request.Headers["X-User-Id"] ?? string.Empty;
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.Headers["X-Timestamp"] = timestamp;
            response.Headers["X-Signature"] = Sign(timestamp + userId + body);
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static string Sign(string canonical)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(SharedSecret)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(canonical)));
        }

        static string Sha1(byte[] data)
        {
            using (var sha1 = SHA1.Create()) return string.Concat(sha1.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }
}
