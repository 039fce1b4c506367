/*
 * Payload objects for the view-opened and view-closed signals: a shared base carries the view type
 * and payload, and the close variant adds the close type. Private constructors mean both derived
 * types are built only through their Create methods, which fill every property.
 */
namespace Alsanor.RoadToGlory.View
{
    public class ViewSignalPayload
    {
        public ViewType ViewType { get; set; }
        public object Payload { get; set; }
    }
    
    public class ViewCloseSignalPayload : ViewSignalPayload
    {
        private ViewCloseSignalPayload() {}

        public CloseType CloseType { get; set; }

        /// <summary>
        /// ViewManager passes the close payload and close type of the view being closed.
        /// </summary>
        public static ViewCloseSignalPayload Create(ViewType viewType, object payload, CloseType closeType)
        {
            ViewCloseSignalPayload viewSignalPayload = new ViewCloseSignalPayload();
            viewSignalPayload.ViewType = viewType;
            viewSignalPayload.Payload = payload;
            viewSignalPayload.CloseType = closeType;

            return viewSignalPayload;
        }
    }
        
    public class ViewOpenSignalPayload : ViewSignalPayload
    {
        private ViewOpenSignalPayload() {}

        public static ViewOpenSignalPayload Create(ViewType viewType, object payload)
        {
            ViewOpenSignalPayload viewSignalPayload = new ViewOpenSignalPayload();
            viewSignalPayload.ViewType = viewType;
            viewSignalPayload.Payload = payload;

            return viewSignalPayload;
        }
    }
}
