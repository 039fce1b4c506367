// Stand-in for the Facebook SDK: records the calls and answers them as done.
using System.Collections.Generic;

namespace Facebook
{
    public static class FacebookSdk
    {
        public static readonly List<string> Calls = new List<string>();

        public static void ActivateApp()
        {
            Calls.Add("ActivateApp");
        }
    }
}
