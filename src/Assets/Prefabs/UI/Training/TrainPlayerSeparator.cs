using TMPro;

namespace Alsanor.RoadToGlory.UI
{
    public class TrainPlayerSeparator : TableViewCell
    {
        public TextMeshProUGUI seperatorLabel;
    }
}
