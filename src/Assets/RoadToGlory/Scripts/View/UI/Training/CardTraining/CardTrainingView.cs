using UnityEngine.UI;
using Alsanor.RoadToGlory.Mediators;

namespace Alsanor.RoadToGlory.UI
{
    public class CardTrainingView : MediatorView
    {
        public TableView PlayerTableView;
        public Button UnopenedCardsButton;
    }
}
