/*
 * Carries the chosen home and away jersey and emblem ids together with success and error
 * callbacks.
 */
using System;

namespace Alsanor.RoadToGlory.User
{
    public class CustomizationKitVo
    {
        public int HomeTeamJersey;
        public int AwayTeamJersey;
        public int Emblem;
        public Action SuccessHandler;
        public Action<Exception> ErrorHandler;
    }
}
