// Stands in for Plugin.FirebasePushNotification's CrossFirebasePushNotification. There is no push service here:
// the token is made up locally, or handed in by the console "phone" through DeliverToken.
using System;

namespace Plugin.FirebasePushNotification
{
    public static class CrossFirebasePushNotification
    {
        private static readonly LocalPush Instance = new LocalPush();

        public static IFirebasePushNotification Current
        {
            get { return Instance; }
        }

        /// <summary>
        /// Sets a new token (a made-up one when token is null or empty), raises OnTokenRefresh with it, as the push
        /// service does when it issues a token, and returns it.
        /// </summary>
        public static string DeliverToken(string token = null)
        {
            return Instance.Deliver(string.IsNullOrEmpty(token) ? MakeToken() : token);
        }

        private static string MakeToken()
        {
            return "stub-fcm-" + Guid.NewGuid().ToString("N");
        }

        private sealed class LocalPush : IFirebasePushNotification
        {
            private readonly object gate = new object();
            private string token;

            public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

            public event FirebasePushNotificationDataEventHandler OnNotificationReceived;

            public event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

            public string Token
            {
                get
                {
                    lock (gate)
                    {
                        if (token == null)
                        {
                            token = MakeToken();
                        }
                        return token;
                    }
                }
            }

            public string Deliver(string newToken)
            {
                lock (gate)
                {
                    token = newToken;
                }
                OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(newToken));
                return newToken;
            }
        }
    }
}
