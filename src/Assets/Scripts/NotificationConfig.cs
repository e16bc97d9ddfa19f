/*
 * Keeps one true or false flag per notification type in a dictionary that is mirrored to a JSON
 * file in the persistent data path. Start reads that file, or writes defaults of all false when it
 * is absent. SetProfile replaces the flags with the profile's public data and rewrites the file.
 * The setters update the dictionary, the file and the profile together. Readers such as the
 * scheduler only call HasAcceptedNotification.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.NetworkClasses;
using System.IO;
using BestHTTP.JSON;

namespace Assets.Scripts
{
    /// <summary>
    /// This class is used to encapsulate access to player choices regarding notification type.
    /// It first read its value from profile, but store it in local file because it provides acceptance values
    /// at anytime, even if profile is not loaded. Since profile is loaded at random time after the game app is
    /// resumed, and the system notification is scheduled on app resumed, we cannot schedule initial
    /// notification relying on profile reading.
    /// </summary>
    [Serializable]
    public class NotificationConfig : MonoBehaviour
    {
        const string ConfigFilename = "notification_config.json";

        /// <summary>
        /// Set in Start and shared by every NotificationConfigData this class creates afterwards.
        /// </summary>
        static string _notificationConfigFilePath;

        NodeProfile _profile;
        NotificationConfigData _data;

        private void Start()
        {
            DontDestroyOnLoad(gameObject);

            _notificationConfigFilePath = Path.Combine(Application.persistentDataPath, ConfigFilename);

            LoadConfigFromCache();
        }

        private void LoadConfigFromCache()
        {
            // Replaces any data object created earlier.
            _data = new NotificationConfigData(_notificationConfigFilePath);
            _data.AttemptInitializeFromFile();
        }

        public void AcceptToReceiveNotifications()
        {
            // Uses _profile directly, so SetProfile must already have been called.
            MsdkHandler.Instance.RegisterForNotifications();
            _data.AcceptAllNotification();
            _profile.AcceptAllNotification();

            PlayerPrefs.SetInt("HasAcceptedOptin", 1);
        }

        public void SetProfile(NodeProfile profile)
        {
            _profile = profile;
            InitializeConfigFromProfile();
        }

        private void InitializeConfigFromProfile()
        {
            // Starts from an empty dictionary rather than the file, so the five values read from
            // the profile replace the cached ones completely.
            _data = new NotificationConfigData(_notificationConfigFilePath);
            // Extract value from Profile
            SetAcceptanceFromProfile("HasAcceptedDailyQuest");
            SetAcceptanceFromProfile("HasAcceptedFriendRequest");
            SetAcceptanceFromProfile("HasAcceptedNewsAndAnnouncement");
            SetAcceptanceFromProfile("HasAcceptedOther");            
            SetAcceptanceFromProfile("HasAcceptedSeasonReset");
            _data.Persist();
        }

        private void SetAcceptanceFromProfile(string key)
        {
            bool hasAccepted = _profile.ReadPublicData<bool>(key);
            _data.HasAccepted[key] = hasAccepted;
        }

        public void SetMobileNotificationAcceptance(string type, bool newAcceptanceValue)
        {
            _data.HasAccepted[type] = newAcceptanceValue;
            _data.Persist(); // Ensure it is effectively persisted in the file
            // The profile is written after the file, so the local copy is already updated when the
            // profile write runs.
            _profile.WritePublicData(type, newAcceptanceValue);
        }

        public bool HasAcceptedNotification(string type)
        {
            bool value;
            // TryGetValue leaves the value false for a missing key, so an unknown type, or a file
            // without that key, counts as not accepted.
            _data.HasAccepted.TryGetValue(type, out value);
            return value;
        }
    }

    [Serializable]
    class NotificationConfigData
    {
        string _filepath;

        public Dictionary<string, bool> HasAccepted = new Dictionary<string, bool>();

        public NotificationConfigData(string path)
        {
            _filepath = path;
        }

        public void AttemptInitializeFromFile()
        {
            if (File.Exists(_filepath))
                LoadFromFile();
            else
                InitializeDefault();
        }

        private void LoadFromFile()
        {
            string jsonNotificationConfig = File.ReadAllText(_filepath);
            // An empty file leaves the dictionary empty, so every type reads as false and no
            // defaults are written.
            if (!string.IsNullOrEmpty(jsonNotificationConfig))
            {
                object jsonNotificationDict = Json.Decode(jsonNotificationConfig);
                RemapDumbResultFromJsonSerializerIntoDictionnary(jsonNotificationDict);
            }
        }

        private void RemapDumbResultFromJsonSerializerIntoDictionnary(object decodedJson)
        {
            // The top level of the JSON must be an object and every value must be a boolean,
            // otherwise these casts throw.
            Dictionary<string, object> dictionnary = (Dictionary<string, object>)decodedJson;
            foreach (var element in dictionnary)
            {
                HasAccepted.Add(element.Key, (bool)element.Value);
            }           
        }

        private void InitializeDefault()
        {
            HasAccepted["HasAcceptedDailyQuest"] = false;
            HasAccepted["HasAcceptedFriendRequest"] = false;
            HasAccepted["HasAcceptedNewsAndAnnouncement"] = false;
            HasAccepted["HasAcceptedOther"] = false;
            HasAccepted["HasAcceptedSeasonReset"] = false;
            // Writing the defaults means the next start finds the file and reads from it.
            Persist();
        }

        public void Persist()
        {
            // The whole dictionary is serialized, and the file is overwritten on each call.
            string jsonNotificationConfig = Json.Encode(HasAccepted);
            File.WriteAllText(_filepath, jsonNotificationConfig);
        }

        public void AcceptAllNotification()
        {
            HasAccepted["HasAcceptedDailyQuest"] = true;
            HasAccepted["HasAcceptedFriendRequest"] = true;
            HasAccepted["HasAcceptedNewsAndAnnouncement"] = true;
            HasAccepted["HasAcceptedOther"] = true;
            HasAccepted["HasAcceptedSeasonReset"] = true;
            Persist();
        }
    }
}
