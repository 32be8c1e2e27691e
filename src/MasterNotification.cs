/*
 * Serializable notice definition: text, image path, link or store-promotion target, popup or
 * inline type, and a visibility rule based on sessions, days, views or listed session numbers. The
 * parameterized constructor and SetNotification assign the same twelve fields, so an existing
 * instance can be refilled. isViewed, isShown, promotionGameID, iOSID, sessionNumbers and inapps
 * are set by neither. For a day-based expiry, ScheduleNewTime hooks SetNewTime to a DfManager's
 * onTimeReceived event. The first received time unhooks the handler and stores that time plus days
 * as timeEnding.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MasterNotification
{
	public DataContainer.RatingPlatform myAppStore;
	public string promotionBundleID;
	public string title;
	public string description;
	public string imagePath;

	//Date/Session related
	public enum MasterNotificationType
	{
		NonPopup,
		Popup
	}

    public enum MasterNotificationVisibility
    {
        Session,
        Days,
        View,
		EveryXSessions,
		SpecificSessions
    }

    public MasterNotificationType notificationType;
    public MasterNotificationVisibility notificationVisibility;
	public int days;
	public bool isViewed;
	public bool isShown;
    /// <summary>
    /// Expiry kept as DateTime.ToString() text, so its format follows the current culture. It stays
    /// empty until SetNewTime runs.
    /// </summary>
    public string timeEnding = String.Empty;

	public int sessions;
	public bool hasLink;
	public string notificationLink;
	public bool isAppStoreLink;

	public int promotionGameID = -1;
	public int iOSID = -1;

	/// <summary>
	/// Neither constructor fills this list; it is null unless assigned directly or by
	/// deserialization.
	/// </summary>
	public List<int> sessionNumbers;

    /// <summary>
    /// NonSerialized keeps the manager reference out of saved data. It is set only by
    /// ScheduleNewTime.
    /// </summary>
    [NonSerialized]
    DfManager dfman;


    public bool inapps;

	public MasterNotification(string title, string description, string iconPath, MasterNotificationType notificationType,
		MasterNotificationVisibility notificationVisibility, int days, int sessions, bool hasLink,
		string notificationURL, bool isAppStoreLink, DataContainer.RatingPlatform myAppStore, string promotionBundleID)
	{
		this.title = title;
		this.description = description;
		this.imagePath = iconPath;
        this.notificationType = notificationType;
        this.notificationVisibility = notificationVisibility;
		this.days = days;
		this.sessions = sessions;
		this.hasLink = hasLink;
		this.notificationLink = notificationURL;
		this.isAppStoreLink = isAppStoreLink;
		this.myAppStore = myAppStore;
		this.promotionBundleID = promotionBundleID;
	}

	public MasterNotification() {

	}

	public void SetNotification(string title, string description, string iconPath, MasterNotificationType notificationType,
		MasterNotificationVisibility notificationVisibility, int days, int sessions, bool hasLink,
		string notificationURL, bool isAppStoreLink, DataContainer.RatingPlatform myAppStore, string promotionBundleID)
	{
		this.title = title;
		this.description = description;
		this.imagePath = iconPath;
		this.notificationType = notificationType;
		this.notificationVisibility = notificationVisibility;
		this.days = days;
		this.sessions = sessions;
		this.hasLink = hasLink;
		this.notificationLink = notificationURL;
		this.isAppStoreLink = isAppStoreLink;
		this.myAppStore = myAppStore;
		this.promotionBundleID = promotionBundleID;
	}

	public void SetNewTime(string time)
    {
        // Unhooking first makes this a one-shot handler, so later time events do not move the
        // expiry. ScheduleNewTime must have run first, or dfman is null.
        dfman.onTimeReceived -= SetNewTime;
		DateTime dateTime = Helpers.GetTimeFromString (time);
		// Adding days 3 gives the same clock time three days later; days 0 gives the received time
		// itself.
		DateTime nextDate = dateTime.AddDays(days);
		timeEnding = nextDate.ToString();
    }

    public void ScheduleNewTime(DfManager dfman)
    {
        this.dfman = dfman;
        this.dfman.onTimeReceived += SetNewTime;
    }
}
