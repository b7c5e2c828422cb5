// Stands in for Microsoft.AppCenter.Analytics: reports events as one line on Console.Error.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            DebugLine.Write("event", name, properties);
        }
    }
}
