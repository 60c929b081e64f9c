using System;
using System.Collections.Generic;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using VelleVan.Consts;
using FenraNo.Collections;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Model
{
    /// <summary>
    /// Keeps one notification per target id for the tooth selector, keyed by the notification's
    /// target id.
    /// </summary>
    public class SiCRestorationElementNotificationModel
    {
        public SiCObservableDictionary<string, SiCUserNotificationDataViewModel> RestorationNotifications { get { return restorationNotifications; } }
        private readonly SiCObservableDictionary<string, SiCUserNotificationDataViewModel> restorationNotifications;

        /// <summary>Creates the model and subscribes to user notifications</summary>        
        public SiCRestorationElementNotificationModel()
        {
            // create an empty observable collection
            restorationNotifications = new SiCObservableDictionary<string, SiCUserNotificationDataViewModel>();
            // Subscribes to the shared manager with no matching unsubscribe, so the manager keeps
            // this model alive.
            SiCUserNotificationManager.Instance.ShowUserNotification += this.ReceiveNotification;
        }        

        /// <summary>React to user notification interface</summary>
        /// <param name="sender">Ignored</param>
        /// <param name="args">event args, containing the notification data</param>
        private void ReceiveNotification(Object sender, SiCShowUserNotificationEventArgs args)  
        {
            SiSUserNotificationData userNotification = args.Data;

            // we're only interested in notifications targeted at the restoration element selector
            if (userNotification.eTargetArea != EUserNotificationTargetArea.ERTARGET_TOOTH_SELECTOR)
            {
                return;
            }

            // see if its a delete notification
            if (userNotification.eType == EUserNotificationType.ERNOTIFY_DELETE)
            {
                // remove the linenote for the relevant tooth, if any
                restorationNotifications.Remove(userNotification.sTargetID);
            }
            else 
            {  
                SiCUserNotificationDataViewModel lineNote;
                // An existing entry is updated in place so bound views keep the same object. A new
                // id is filled before it is added, so observers never see an empty entry.
                if (restorationNotifications.ContainsKey(userNotification.sTargetID))
                {
                    lineNote = restorationNotifications[userNotification.sTargetID];
                    lineNote.Update(userNotification);
                }
                else
                {
                    lineNote = new SiCUserNotificationDataViewModel();
                    lineNote.Update(userNotification);
                    restorationNotifications.Add(userNotification.sTargetID, lineNote);
                }
            }
        }
    }
}
