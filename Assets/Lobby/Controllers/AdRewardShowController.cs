/*
 * Shows the rewarded video held in AdRewardShowArgs and completes with whether it succeeded.
 * OnStart starts Process without awaiting it, so the base start runs while the video plays.
 * Process then completes with the result unless the controller has been stopped in the meantime.
 */
using Infra.AdVideoReward;
using Infra.Controllers.Core;
using UnityEngine;

namespace Lobby.Controllers
{
    public class AdRewardShowArgs
    {
        public ColorGarden.VideoReward.AdRewardType RewardType { get; set; }
        
        public long RewardValue { get; set; }
        
        public IVideoReward VideoReward { get; set; }
    }
    
    public class AdRewardShowController : ControllerWithResultBase<bool>
    {
        private AdRewardShowArgs _args;
        
        public AdRewardShowController(ControllerFactory controllerFactory) : base(controllerFactory)
        {
            
        }
        
        protected override void SetArg(object arg)
        {
            // The direct cast throws for any argument that is not an AdRewardShowArgs.
            _args = (AdRewardShowArgs)arg;
        }

        protected override void OnStart()
        {
            Process();
            base.OnStart();
        }

        private async void Process() {
            bool result = await _args.VideoReward.ShowVideo();
            // If the controller stopped while the video was playing, Process returns without
            // calling Complete.
            if (StopToken.IsCancellationRequested) {
                return;
            }

            if (!result) {
                Debug.LogError("GenericPopupController ADRV");
            }
            
            Complete(result);
        }
    }
}
