using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    /// <summary>
    /// View of the squad popup in the transfer market.
    /// </summary>
    public class TransferSquadView : MediatorView
    {
        public Button closeButton;
        public ScrollRect teamList;
        public TextMeshProUGUI teamName;
        public Transform lineupSeperator;
        public Transform benchSeperator;
    }
}
