/*
 * View for the task-completion popup; ModalFtueTaskCollectMediator fills its labels, shows or
 * hides the reward image and listens on CollectButton.
 */
using Alsanor.RoadToGlory.Mediators;
using Alsanor.RoadToGlory.Util.Extensions;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class ModalFtueTaskCollect : MediatorView
    {
        [Header("labels")]
        public TextMeshProUGUI DescriptionLabel;
        public TextMeshProUGUI RewardAmountLabel;
        public TextMeshProUGUI CollectButtonLabel;

        [Header("buttons")]
        public Button CollectButton;

        [Header("images")]
        public Image RewardImage;
    }
}
