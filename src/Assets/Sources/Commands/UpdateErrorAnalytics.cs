/*
 * Registers the user's name and FTUE state with error analytics. After a successful login it also
 * passes the device and user IDs.
 */
using System.Collections.Generic;
using Alsanor.RoadToGlory.User;
using Alsanor.Services.ErrorAnalytics;
using strange.extensions.command.impl;

namespace Alsanor.RoadToGlory.Commands
{
    public class UpdateErrorAnalytics : Command
    {
        [Inject]
        public bool IsLoginSuccess { get; set; }

        [Inject]
        public IUserController UserController { get; set; }

        public override void Execute()
        {
            var userData = new Dictionary<string, object>();
            userData["user_name"] = UserController.userName;
            userData["in_ftue"] = UserController.IsFTUE();
            // The dictionary is registered under "user_data" each time the command runs.
            ErrorAnalytics.RegisterObjectToSerialize("user_data", userData);
            
            // The IDs are sent only after a successful login.
            if(IsLoginSuccess)
                ErrorAnalytics.UpdateSbsInfo(UserController.deviceID, UserController.userID);
        }
    }
}
