/*
 * Plain tutorial data: a name, speech lines, a view type and a task type.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.View;

namespace Alsanor.RoadToGlory.Models
{
    public class FeatureTutorialVO
    {
        public string Name;
        public List<string> SpeechList;
        public ViewType ViewType;
        public TaskType TaskType;

        /// <summary>
        /// Prefixes the name with "Feature_Tutorial|"; a null Name yields just the prefix.
        /// </summary>
        public override string ToString()
        {
            return "Feature_Tutorial|" + Name;
        }
    }
}
