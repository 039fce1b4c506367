/*
 * Holds an assets cache given through Setup and caches its own RectTransform in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Alsanor.RoadToGlory.Assets;

namespace Alsanor.RoadToGlory.UI
{
    [RequireComponent(typeof(RectTransform))]
	public class PlayerNotificationContainer : MonoBehaviour
	{
	    private IAssetsCache _assetsCache;
        private RectTransform _container;
        
        public void Start ()
		{
            // RequireComponent on the class guarantees this RectTransform exists.
            _container = GetComponent<RectTransform>();
        }

	    public void Setup(IAssetsCache assetsCache)
	    {
	        // Setup has to run before AddPlayerNotification, which asks this cache for a sprite
	        // named after the notification type's enum name.
	        _assetsCache = assetsCache;
	    }
	    
        public void AddPlayerNotification(PlayerNotificationType notificationType)
        {
           var obj = new GameObject();
           obj.AddComponent<Image>();
            _assetsCache.GetSpriteByName(notificationType.ToString());
        }
    }
}
