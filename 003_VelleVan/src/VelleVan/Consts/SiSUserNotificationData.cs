/*
 * Notification data: type, subsystem, target area and ID, flags, sound, action and result, a
 * confirm tooltip with a flag to disable confirming, an auto confirm timeout, and the call GUID
 * and thread ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSUserNotificationData
    {
        public bool bConfirmDisabled;
        public EUserNotificationAction eAction;
        public EUserNotificationFlags eFlags;
        public EUserNotificationResult eResult;
        public EUserNotificationSound eSound;
        public EUserNotificationSubsystem eSubsystem;
        public EUserNotificationTargetArea eTargetArea;
        public EUserNotificationType eType;
        public string sCallGUID;
        public string sConfirmTooltip;
        public string sNotificationID;
        public string sTargetID;
        /// <summary>
        /// Unsigned, so the timeout can't be negative; its unit isn't named here.
        /// </summary>
        public uint uiAutoConfirmTimeout;
        public uint uiThreadID;
    }
}
