using System.Collections.Generic;
using Alsanor.RoadToGlory.Teams;

namespace Alsanor.RoadToGlory.UI
{
    public class SimpleLeagueCellProvider : AssetProvider<SimpleLeagueCell, LeagueItem>, ISimpleLeagueCellProvider
    {
        [Inject]
        public ILeagueModel LeagueModel { get; set; }

        protected override List<LeagueItem> SourceData
        {
            get { return LeagueModel.LeagueTable ?? new List<LeagueItem>(); }
        }

        protected override string ResourcePath
        {
            get { return "Competitions/League/SimpleLeagueCell"; }
        }

        protected override void OnCreateAsset(SimpleLeagueCell asset, LeagueItem data)
        {
            asset.Setup(data);
        }

        protected override void OnRefreshAsset(SimpleLeagueCell asset, LeagueItem data)
        {
            asset.Setup(data);
        }

        protected override void OnReturnAsset(SimpleLeagueCell asset, LeagueItem data)
        {
        }
    }
}
