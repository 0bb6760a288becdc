/*
 * Keeps local notifications pending only while the app is in the background. Initialize clears
 * anything left pending and hooks ApplicationEvents. Each focus loss cancels everything and
 * reschedules from every scheduler, keeping only future fire times. Each focus return cancels
 * everything again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Infra.Core;
using Infra.Observers;
using XLog;

namespace Infra.Notification
{
    public class LocalNotificationsService : IService, ILocalNotificationsService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LocalNotificationsService));

        private readonly IList<ILocalNotificationScheduler> _schedulers;
        private readonly INotificationProcessor _notificationProcessor;
        private readonly INotificationSettingsHandler _notificationSettingsHandler;
        private readonly ApplicationEvents _applicationEvents;

        public LocalNotificationsService(
            IList<ILocalNotificationScheduler> schedulers,
            INotificationProcessor notificationProcessor,
            INotificationSettingsHandler notificationSettingsHandler,
            ApplicationEvents applicationEvents)
        {
            _schedulers = schedulers;
            _notificationProcessor = notificationProcessor;
            _notificationSettingsHandler = notificationSettingsHandler;
            _applicationEvents = applicationEvents;
        }

        /// <summary>
        /// Each call subscribes the handlers once more, so run it only once. It completes
        /// synchronously and ignores stopToken.
        /// </summary>
        public Task Initialize(CancellationToken stopToken)
        {
            _notificationProcessor.CancelAll();
            _applicationEvents.FocusLost += ScheduleNotifications;
            _applicationEvents.FocusRestore += _notificationProcessor.CancelAll;
            return Task.CompletedTask;
        }

        private void ScheduleNotifications()
        {
            // Cancelling first keeps a repeated focus loss from stacking duplicates, and it also
            // clears earlier notifications when the settings turn notifications off.
            _notificationProcessor.CancelAll();

            if (!_notificationSettingsHandler.IsNotificationsEnabled)
            {
                Log.Info("Notifications are disabled");
                return;
            }

            foreach (var scheduler in _schedulers)
            {
                foreach (var notification in scheduler.GetNotifications())
                {
                    // The fire time is compared with DateTime.Now. A time that has already passed,
                    // or that equals now, is skipped rather than sent.
                    if (notification.FireTime > DateTime.Now)
                    {
                        _notificationProcessor.Schedule(notification);
                    }
                }
            }
        }
    }
}
