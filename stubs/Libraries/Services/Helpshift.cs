// Stand-in for the Helpshift support SDK: records the calls and holds the unread-message count.
using System;
using System.Collections.Generic;

namespace Helpshift
{
    public static class HelpshiftSdk
    {
        public static readonly List<string> Calls = new List<string>();
        public static event Action NotificationCountChanged;

        public static int NotificationCount { get; private set; }

        public static void ShowFAQs()
        {
            Calls.Add("ShowFAQs");
        }

        public static void ShowConversation()
        {
            Calls.Add("ShowConversation");
        }
    }
}
