// Stands in for Xamarin.Essentials' Browser, PhoneDialer, Email, Sms, Share, Launcher and Map: there is no device
// here, so each action prints one line to Console.Out and does nothing else.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Each message or request type keeps only the fields that its compose or open call prints, and
    /// every call returns a task that has already completed.
    /// </summary>
    public enum BrowserLaunchMode
    {
        /// <summary>
        /// Only SystemPreferred exists here, whereas Xamarin.Essentials also offers External.
        /// </summary>
        SystemPreferred
    }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri)
        {
            return OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }
            Console.Out.WriteLine("[browser] " + uri.OriginalString);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.Out.WriteLine("[dial] " + number);
        }
    }

    public class EmailMessage
    {
        public EmailMessage()
        {
        }

        public EmailMessage(string subject, string body, params string[] to)
        {
            Subject = subject;
            Body = body;
            To = to == null ? null : new List<string>(to);
        }

        public List<string> To { get; set; }

        internal string Subject { get; }

        internal string Body { get; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            string to = message.To == null ? string.Empty : string.Join(";", message.To);
            Console.Out.WriteLine("[email] to=" + to + " subject=" + message.Subject + " body=" + message.Body);
            return Task.CompletedTask;
        }
    }

    public class SmsMessage
    {
        public SmsMessage(string body, string recipient)
        {
            Body = body;
            Recipient = recipient;
        }

        internal string Body { get; }

        internal string Recipient { get; }
    }

    public static class Sms
    {
        public static Task ComposeAsync(SmsMessage message)
        {
            Console.Out.WriteLine("[sms] to=" + message.Recipient + " body=" + message.Body);
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }

        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.Out.WriteLine("[share] " + request.Title + " " + request.Uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        /// <summary>True for any well-formed absolute URI.</summary>
        public static Task<bool> CanOpenAsync(string uri)
        {
            return Task.FromResult(System.Uri.TryCreate(uri, UriKind.Absolute, out _));
        }

        public static Task OpenAsync(string uri)
        {
            Console.Out.WriteLine("[launcher] " + uri);
            return Task.CompletedTask;
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            // Gives the coordinates with a dot as the decimal sign in every culture, and an empty
            // name when the options are null.
            Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "[map] {0},{1} {2}", location.Latitude, location.Longitude, options?.Name));
            return Task.CompletedTask;
        }
    }
}
