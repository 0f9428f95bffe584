// Replacement for the maker's HTTP client (kairo.unity.io): requests go to handlers registered for an address
// in this process (the friend server stand-in, registered at the first use); there is no socket.
using System;
using System.Collections.Generic;

namespace kairo.unity.io
{
    public static class Http
    {
        private static readonly Dictionary<string, Func<string, string>> hosts_ = new Dictionary<string, Func<string, string>>();
        private static volatile string error_;

        static Http() { system.FriendServer.Register(); }

        // A null handler leaves the address unreachable.
        public static void Register(string url, Func<string, string> handler)
        {
            lock (hosts_)
                hosts_[url] = handler;
        }

        // Posts the body to the address; null on failure, with the reason kept for PopErrorText.
        public static string Post(string url, string body)
        {
            Func<string, string> h;
            lock (hosts_)
                hosts_.TryGetValue(url, out h);
            if (h == null)
            {
                error_ = "接続できませんでした";
                return null;
            }
            try
            {
                return h(body);
            }
            catch (Exception ex)
            {
                error_ = ex.Message;
                return null;
            }
        }

        public static string PopErrorText()
        {
            string e = error_;
            error_ = null;
            return e;
        }
    }
}
