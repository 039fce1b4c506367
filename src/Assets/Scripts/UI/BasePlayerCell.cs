/*
 * Player cells report DoAnimate as true unless a subclass overrides it again.
 */
namespace Alsanor.RoadToGlory.UI
{
    public class BasePlayerCell : TableViewCell
    {
        protected override bool DoAnimate
        {
            get
            {
                return true;
            }
        }
    }
}
