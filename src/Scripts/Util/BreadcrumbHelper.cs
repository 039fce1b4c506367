using UnityEngine;

namespace Alsanor.RoadToGlory.Util
{
    public class BreadcrumbHelper : IBreadcrumbHelper
    {
        public void AddBreadcrumb(string breadcrumb)
        {
            Debug.Log("[Breadcrumb] " + breadcrumb);
        }
    }
}
