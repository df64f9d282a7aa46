// Stand-in for the OneSignal push SDK (not served by NuGet). There is no push service here: the
// builder takes the app's handlers, and IdsAvailable hands the app a player id made for this run.
using System;

namespace Com.OneSignal.Abstractions
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public class OSNotification
    {
    }

    public class OSNotificationOpenedResult
    {
    }
}

namespace Com.OneSignal
{
    using Com.OneSignal.Abstractions;

    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        readonly string playerId = Guid.NewGuid().ToString();

        public Builder StartInit(string appId)
        {
            return new Builder();
        }

        public void IdsAvailable(Action<string, string> idsAvailable)
        {
            idsAvailable(playerId, null);
        }

        /// <summary>
        /// No notification ever arrives here, so the handlers are accepted and not kept.
        /// </summary>
        public class Builder
        {
            public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
            {
                return this;
            }

            public Builder HandleNotificationReceived(Action<OSNotification> handler)
            {
                return this;
            }

            public Builder InFocusDisplaying(OSInFocusDisplayOption option)
            {
                return this;
            }

            public void EndInit()
            {
            }
        }
    }
}
