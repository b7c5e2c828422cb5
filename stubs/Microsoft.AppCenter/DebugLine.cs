// Stands in for App Center's reporting back end: writes one line per report to Console.Error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    internal static class DebugLine
    {
        public static void Write(string tag, string text, IDictionary<string, string> properties)
        {
            string line = "[" + tag + "] " + OneLine(text);
            if (properties != null && properties.Count > 0)
            {
                line += " {" + string.Join("; ", properties.Select(p => p.Key + "=" + OneLine(p.Value))) + "}";
            }
            Console.Error.WriteLine(line);
        }

        private static string OneLine(string text)
        {
            return (text ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
        }
    }
}
