// Stand-in for Unity's mobile notifications package (Unity.Notifications.Android): called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        None,
        Low,
        Default,
        High,
    }

    public struct AndroidNotificationChannel
    {
        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
            Name = name;
            Description = description;
            Importance = importance;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    /// <summary>
    /// The device's notification centre: it outlives the game's runs and keeps what is scheduled, by id,
    /// until it is cancelled. As on Android 8 and later, a notification for a channel that was never
    /// registered is not kept.
    /// </summary>
    public static class AndroidNotificationCenter
    {
        private static readonly Dictionary<string, AndroidNotificationChannel> _channels = new Dictionary<string, AndroidNotificationChannel>();
        private static readonly Dictionary<int, AndroidNotification> _scheduled = new Dictionary<int, AndroidNotification>();
        private static int _lastId;

        /// <summary>What the device holds (for the host and tests; the package has no such member).</summary>
        public static IReadOnlyDictionary<int, AndroidNotification> Scheduled => _scheduled;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => _channels[channel.Id] = channel;

        /// <summary>Schedules the notification for its FireTime and returns its id.</summary>
        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            int id = ++_lastId;
            if (channelId != null && _channels.ContainsKey(channelId)) _scheduled[id] = notification;
            else Debug.LogWarning($"Notification {id} dropped: no channel '{channelId}' is registered.");
            return id;
        }

        public static void CancelScheduledNotification(int id) => _scheduled.Remove(id);
    }
}
