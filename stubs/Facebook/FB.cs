/*
 * Stand-in for the Facebook SDK: nothing in these files logs in, so IsLoggedIn stays false;
 * AppRequest prints the invite it would send.
 */
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        public static void LogOut() => IsLoggedIn = false;

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, Action<object> callback) =>
            UnityEngine.Debug.Log("Facebook invite: " + message);
    }
}
