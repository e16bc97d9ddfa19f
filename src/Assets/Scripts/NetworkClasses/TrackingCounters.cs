/*
 * Feeds the analytics calls. SendSocialFeaturesEvent logs a social-features event carrying the
 * session's share count, and TrackingCounterSecuredData exposes the logged-in profile's secured
 * data and counters. Both read through Menu.ClientProfileSession, so they need a profile from a
 * successful login. The three tracking-data classes are flat field bags: MsdkHandler turns each
 * public field into an event parameter with the same name.
 */
using System.Collections.Generic;

namespace Assets.Scripts.NetworkClasses
{
    public static class TrackingCounters
    {
        public static void SendSocialFeaturesEvent(string feature)
        {
            // Total_Shares goes out as the count's text, e.g. 3 becomes "3".
            MSDK.Analytics_FlurryLogEvent("SOCIAL_FEATURES", new Dictionary<string, string>
            {
                { "Feature", feature },
                { "Total_Shares", Menu.ClientProfileSession.SocialTotNbOfShares.ToString() }
            });
        }
    }

    /// <summary>
    /// The logged-in profile's server-kept values that the tracking events report.
    /// </summary>
    public static class TrackingCounterSecuredData
    {
        public static NodeSecuredData NodeSecuredData
        {
            // Each read goes to the current profile, so the value follows a new login without any
            // caching here.
            get { return Menu.ClientProfileSession.Profile.Secured; }
        }

        public static TrackingCounterData SecureData
        {
            get { return Menu.ClientProfileSession.Profile.Counters; }
        }
    }

    /// <summary>
    /// MsdkHandler reads these fields by reflection, so renaming a field renames its event
    /// parameter.
    /// </summary>
    public class StartSessionTrackingData
    {
        public string Connection_Type;
        public long Global_Playtime;
        public string Push_Impact;
        public string User_Country;
        public string Game_Language;
        public string Operating_System;
        public string Player_Gains;
        public int Session_nb;
        public int XP;
    }

    public class EndSessionTrackingData
    {
        public string Game_Completed;
        public long Global_Playtime;
        public string Last_Map;
        public string Max_Map;
        public int Pack_Collection;
        public string Player_First_Connection;
        public string Player_Last_Connection;
        public string Player_Coins;
        public int Session_nb;
        public int XP;
    }

    public class IAPTrackingData
    {
        public string Connection_Type;
        public string Last_Map;
        public string Money_Currency;
        public int Money_Spent;
        public string Objects_Ids;
        public string Promation_ID;
        public string Transaction_ID;
        public int PStore_Visits;
        public int Session_nb;
        public int XP;
    }
}
