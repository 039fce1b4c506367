using System;
using System.Collections.Generic;
using LitJson;
using Alsanor.RoadToGlory.Tickable;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Net.Http
{
    // The auction connection: polls the server's auction messages through the backend service while connected
    // and posts the player's bids; each message is handed on once, by its id.
    public class AuctionService : IAuctionService, ITickable
    {
        public const float PollIntervalSeconds = 5f;
        public const string MessagesPath = "/auctions/messages";
        public const string BidPath = "/auctions/bid";

        [Inject]
        public IBackendService BackendService { get; set; }

        [Inject]
        public IBackendHost BackendHost { get; set; }

        [Inject]
        public ITickEngine TickEngine { get; set; }

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        readonly HashSet<string> _handledMessageIds = new HashSet<string>();
        bool _polling;

        public event Action<AuctionRoundStarted> OnRoundStarted = delegate { };
        public event Action<BidRejected> OnBidRejected = delegate { };
        public event Action<BidAccepted> OnBidAccepted = delegate { };
        public event Action<AuctionEnded> OnAuctionEnded = delegate { };
        public event Action<AuctionStatusUpdate> OnStatusUpdate = delegate { };
        public event Action<WebsocketConnectionStatus, string> OnConnectionStatusUpdate = delegate { };
        public event Action<string> OnWebsocketMessageReceived = delegate { };

        public WebsocketConnectionStatus CurrentConnectionStatus { get; set; }

        public bool Connect()
        {
            if (CurrentConnectionStatus == WebsocketConnectionStatus.connected || CurrentConnectionStatus == WebsocketConnectionStatus.connecting)
            {
                return false;
            }
            SetStatus(WebsocketConnectionStatus.connecting, null);
            Poll();
            return true;
        }

        public void Disconnect()
        {
            TickEngine.Remove(this);
            SetStatus(WebsocketConnectionStatus.disconnected, null);
        }

        public void SendBid(string auctionId, int tokens, int coins)
        {
            var body = new JsonData();
            body["auction_id"] = auctionId;
            body["tokens"] = tokens;
            body["coins"] = coins;
            var request = new BackendRequest(BackendHost.Url, "POST", BidPath, body.ToJson()) { ResponseRequiresSignature = true, HandleOwnErrors = true };
            BackendService.SendRequest(request, response => HandleMessages(response.AsJson), error => SetStatus(WebsocketConnectionStatus.disconnected, error.Message));
        }

        public void Tick(float delta, float totalDuration)
        {
            Poll();
        }

        void Poll()
        {
            if (_polling)
            {
                return;
            }
            _polling = true;
            var request = new BackendRequest(BackendHost.Url, "GET", MessagesPath) { ResponseRequiresSignature = true, HandleOwnErrors = true };
            BackendService.SendRequest(request, response =>
            {
                _polling = false;
                if (CurrentConnectionStatus == WebsocketConnectionStatus.disconnected)
                {
                    return;
                }
                if (CurrentConnectionStatus != WebsocketConnectionStatus.connected)
                {
                    SetStatus(WebsocketConnectionStatus.connected, null);
                    TickEngine.Add(this, PollIntervalSeconds, false);
                }
                HandleMessages(response.AsJson);
            }, error =>
            {
                _polling = false;
                TickEngine.Remove(this);
                SetStatus(WebsocketConnectionStatus.disconnected, error.Message);
            });
        }

        void SetStatus(WebsocketConnectionStatus status, string info)
        {
            CurrentConnectionStatus = status;
            OnConnectionStatusUpdate(status, info);
        }

        void HandleMessages(JsonData json)
        {
            if (json == null || !json.IsArray)
            {
                return;
            }
            foreach (JsonData message in json.AsArray)
            {
                var id = message.AsDictionary.ContainsKey("id") ? message["id"].ToString() : null;
                if (id != null && !_handledMessageIds.Add(id))
                {
                    continue;
                }
                OnWebsocketMessageReceived(message.ToJson());
                HandleMessage(message);
            }
        }

        void HandleMessage(JsonData message)
        {
            var values = message.AsDictionary;
            switch (message.ParseString("type"))
            {
                case "round_started":
                    OnRoundStarted(new AuctionRoundStarted
                    {
                        AuctionId = message.ParseString("auction_id"),
                        PlayerId = values.ContainsKey("player_id") ? message["player_id"].ToString() : null,
                        Round = message.ParseInt32("round"),
                        NextRoundAt = TimeUtil.ConvertUnixTimeToDateTime(message.ParseDouble("next_round_at"))
                    });
                    break;
                case "status_update":
                    OnStatusUpdate(new AuctionStatusUpdate
                    {
                        AuctionId = message.ParseString("auction_id"),
                        Round = message.ParseInt32("round"),
                        NextBidCoins = message.ParseInt32("next_bid_coins"),
                        NextBidTokens = message.ParseInt32("next_bid_tokens"),
                        Bids = AuctionBid.ParseList(values.ContainsKey("bids") ? message["bids"] : null)
                    });
                    break;
                case "bid_accepted":
                    OnBidAccepted(new BidAccepted
                    {
                        PlayerId = message.ParseString("player_id"),
                        NextBidCoins = message.ParseInt32("next_bid_coins"),
                        TokensLeft = message.ParseInt32("tokens_left"),
                        Bids = AuctionBid.ParseList(values.ContainsKey("bids") ? message["bids"] : null)
                    });
                    break;
                case "bid_rejected":
                    OnBidRejected(new BidRejected
                    {
                        Reason = message.ParseEnum<BidRejectReason>("reason")
                    });
                    break;
                case "auction_ended":
                    OnAuctionEnded(new AuctionEnded());
                    break;
            }
        }
    }
}
