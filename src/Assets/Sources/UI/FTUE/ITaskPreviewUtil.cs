using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Assets.Sources.UI.FTUE
{
    public interface ITaskPreviewUtil
    {
        void Open(ViewType viewType, TaskType taskType);
    }
}
