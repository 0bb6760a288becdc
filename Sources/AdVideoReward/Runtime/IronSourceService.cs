/*
 * Adapts the IronSource rewarded-video SDK to IVideoRewardService by turning its callback events
 * into one Task<bool> per playback. Initialize must run before PlayVideo: it creates the
 * IronSourceEvents object, starts Soomla Traceback, initializes the SDK with the platform's app
 * key and subscribes the handlers. PlayVideo stores a fresh TaskCompletionSource in
 * _playingSource, which the SDK event handlers, the stop token or a show error then complete.
 * Application focus events are passed to the SDK as pause state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Infra.Core;
using Infra.Observers;
using UnityEngine;
using XLog;

namespace Infra.AdVideoReward
{
    public class IronSourceService : IVideoRewardService, IService
    {
        private readonly ApplicationEvents _applicationEvents;
        private readonly RewardedVideoSettings _rewardedVideoSettings;
        private readonly XLog.Logger _logger = LogManager.Default.GetLogger(nameof(IronSourceService));
        
        private bool _isInitialized;
        /// <summary>
        /// Pending result of the current PlayVideo call, replaced on each call and completed by
        /// whichever of reward, close, show failure, exception or stop comes first, because
        /// TrySetResult ignores any later completion.
        /// </summary>
        private TaskCompletionSource<bool> _playingSource;
        private bool _isPaused;
        private string _ironSourceAppKey;
        
        public bool HasRewardedVideoAvailable => IronSource.Agent.isRewardedVideoAvailable();

        public IronSourceService(
            RewardedVideoSettings rewardedVideoSettings,
            ApplicationEvents applicationEvents)
        {
            _applicationEvents = applicationEvents;
            _rewardedVideoSettings = rewardedVideoSettings;
        }

        public Task Initialize(CancellationToken stopToken)
        {
            // Cancelling the stop token resolves a pending playback with false so awaiting callers
            // finish; it has no effect if no video was requested or the task already completed.
            stopToken.Register(() =>
            {
                _playingSource?.TrySetResult(false);
            });
            // Any platform other than Android, the editor included, uses the iOS key.
            _ironSourceAppKey = Application.platform == RuntimePlatform.Android
                ? _rewardedVideoSettings.ISAndroidAppKey
                : _rewardedVideoSettings.ISIOSAppKey;
            
            _logger.Info($"Initialize appKey: {_ironSourceAppKey} userId:{_rewardedVideoSettings.ISUserId} validate: {_rewardedVideoSettings.Validate}");

            // A repeated Initialize still refreshes the key and logs it, but skips SDK setup, so
            // the events object is created once and handlers are not subscribed twice.
            if (_isInitialized == false)
            {
                // The SDK's callbacks reach the handlers through this component, so it is kept
                // alive across scene loads.
                UnityEngine.Object.DontDestroyOnLoad(
                    new GameObject("IronSourceEvents", typeof(IronSourceEvents)));
                
                InitializeSoomla();
                
                // Validate is true only in debug builds.
                if (_rewardedVideoSettings.Validate)
                {
                    IronSource.Agent.validateIntegration();
                }
                
                IronSource.Agent.init(_ironSourceAppKey);

                if (string.IsNullOrEmpty(_rewardedVideoSettings.ISUserId) == false)
                {
                    IronSource.Agent.setUserId(_rewardedVideoSettings.ISUserId);
                }
                
                RegisterEvents();
                
                _isInitialized = true;
            }
            
            return Task.CompletedTask;
        }

        /// <summary>
        /// Forwards pause state to the SDK only when it changes, so repeated focus events of the
        /// same kind send a single call.
        /// </summary>
        private bool IsPaused
        {
            set
            {
                if (_isPaused != value)
                {
                    _isPaused = value;
                    IronSource.Agent.onApplicationPause(value);
                }
            }
        }

        public Task<bool> PlayVideo()
        {
            var isAvailable = HasRewardedVideoAvailable;
            _logger.Info($"Play video isAvailable: {isAvailable}");
            
            // The result is true only when the rewarded event arrives; unavailability, an
            // exception from showRewardedVideo, a show failure or a close that comes first all
            // give false. For example, if the close event arrives before the reward event, the
            // task is already false and the later reward is ignored.
            _playingSource = new TaskCompletionSource<bool>();
            
            if (isAvailable)
            {
                try
                {
                    IronSource.Agent.showRewardedVideo();
                }
                catch (Exception e)
                {
                    _logger.Error($"Exception while playing video. e: {e}");
                    _playingSource.TrySetResult(false);
                }
            }
            else
            {
                // Completed at once, so the caller's await returns immediately without showing
                // anything.
                _playingSource.TrySetResult(false);
            }
            
            return _playingSource.Task;
        }

        private void RegisterEvents()
        {
            IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
            IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

            // Focus loss and restore drive SDK pause through IsPaused.
            _applicationEvents.FocusLost += ApplicationEventsOnFocusLost;
            _applicationEvents.FocusRestore += ApplicationEventsOnFocusRestore;
        }

        private void InitializeSoomla()
        {
            try
            {
                _logger.Info("Initialize Soomla");
                Soomla.Traceback.SoomlaTraceback.Initialize(_rewardedVideoSettings.SoomlaAppKey);
            }
            catch (Exception e)
            {
                _logger.Error("Failed to initialize Soomla Traceback: " + e.Message);
            }
        }

        private void ApplicationEventsOnFocusRestore()
        {
            _logger.Info("OnApplicationPause false");
            IsPaused = false;
        }

        private void ApplicationEventsOnFocusLost()
        {
            _logger.Info("OnApplicationPause true");
            IsPaused = true;
        }

        private void RewardedVideoAdOpenedEvent()
        {
            _logger.Info("RewardedVideoAdOpenedEvent");
        }
        
        private void RewardedVideoAdStartedEvent()
        {
            _logger.Info("RewardedVideoAdStartedEvent");
        }
        
        private void RewardedVideoAdEndedEvent()
        {
            _logger.Info("RewardedVideoAdEndedEvent");
        }
        
        private void RewardedVideoAvailabilityChangedEvent(bool available)
        {
            _logger.Info("RewardedVideoAvailabilityChangedEvent");
        }

        private void RewardedVideoAdClosedEvent()
        {
            _logger.Info("RewardedVideoAdClosedEvent");
            _playingSource?.TrySetResult(false);
        }
        
        private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
        {
            _logger.Info("RewardedVideoAdRewardedEvent");
            _playingSource?.TrySetResult(true);
        }

        private void RewardedVideoAdShowFailedEvent(IronSourceError error)
        {
            _logger.Info("RewardedVideoAdShowFailedEvent");
            _playingSource?.TrySetResult(false);
        }
    }
}
