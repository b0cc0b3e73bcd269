/*
 * Wraps UniLocalNotification to schedule and cancel local notifications. Init must be called
 * before CreateMessage, which registers a message only when notifications are permitted and
 * otherwise logs an error.
 */
using UnityEngine;

namespace CFramework{
    public class NotificationManager : INotificationManager, IMgr {
        public void Init() {
            UniLocalNotification.Initialize();
        }

        public bool IsInited() {
            return true;
        }

        /// <summary>
        /// Returning true lets startup go on without this manager.
        /// </summary>
        public bool CanSkip() {
            return true;
        }

        public void Dispose() {
        }

        /// <summary>
        /// 创建信息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        /// <param name="sec"></param>
        public void CreateMessage(string title, string msg, int sec) {
            if (UniLocalNotification.IsLocalNotificationPermitted()) {
                // The sec, msg and title values are passed straight through to Register.
                UniLocalNotification.Register(sec, msg, title);
            }
            else {
                Debug.LogError("Notification not permitted!");
            }
        }

        /// <summary>
        /// 清除消息
        /// </summary>
        public void CleanMessage() {
            UniLocalNotification.CancelAll();
        }
    }
}
