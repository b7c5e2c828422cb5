// Stands in for Microsoft.AppCenter.Crashes: reports handled errors as one line on Console.Error.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            string text = exception == null ? "(null exception)" : exception.GetType().FullName + ": " + exception.Message;
            DebugLine.Write("crash", text, properties);
        }
    }

    /// <summary>An attachment of an error report; the app never passes one, so it carries nothing.</summary>
    public class ErrorAttachmentLog
    {
    }
}
