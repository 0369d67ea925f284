using System;
using System.Net.NetworkInformation;
using ObsaDex.Logging;
using NeverTranslateNS;

namespace Identity.Product.UI.Utils
{
    public static class Connection
    {
        public static bool Available()
        {
            using (var pingSender = new Ping())
            {
                PingReply reply = null;

                try
                {
                    reply = pingSender.Send(NeverTranslateClass.NeverTranslate("www.connectivity-check.example"), 5000 /*timeout, in ms */);
                }
                catch (PingException pingException)
                {
                    Log.Exception(pingException);
                }

                // PingException happens when there are network stability issues. The code above logs
                // every case that happens, and these issues are few enough that the logging doesn't
                // cause problems.
                if (reply == null)
                {
                    return false;
                }

                // If the state is TimedOut but we didn't get an exception, assume there is a connection.
                // That handles the case where the user is behind a firewall that blocks ICMP packets, a
                // common and reasonable setup for companies.
                if (reply.Status == IPStatus.TimedOut)
                {
                    Log.Warning(NeverTranslateClass.NeverTranslate("Ping timeout, may or may not be due to lack of an Internet connection. Assuming not."));
                    return true;
                }

                if (reply.Status != IPStatus.Success)
                {
                    Log.Warning(NeverTranslateClass.NeverTranslate($"Failed to detect Internet connection: status={reply.Status}"));
                    return false;
                }

                return true;
            }
        }
    }
}
