/*
 * Picks the notification helper for the navigation. While the user controller reports FTUE, it
 * returns the FTUE variant; otherwise it returns the regular one. The check runs on every read, so
 * callers follow a change of FTUE state immediately.
 */
using UnityEngine;

using Alsanor.RoadToGlory.User;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.Ftue;
using Alsanor.RoadToGlory.Notification;

namespace Alsanor.RoadToGlory.Mediators {
  public class MenuNotificationUtilProvider : IMenuNotificationUtilProvider {
    public MenuNotificationUtilProvider() {}

    [Inject(typeof(MenuNotificationUtil))]
    public IMenuNotificationUtil menuNotificationUtil { get; set; }

    [Inject(typeof(FtueMenuNotificationUtil))]
    public IMenuNotificationUtil ftueMenuNotificationUtil { get; set; }

    [Inject]
    public IUserController userController { get; set; }

    public IMenuNotificationUtil MenuNotificationUtil {
      get {
        if (userController.IsFTUE() == true) {
          return ftueMenuNotificationUtil;
        } else {
          return menuNotificationUtil;
        }
      }
    }
  }
}
