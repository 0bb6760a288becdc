/*
 * Limits rewarded videos to PlayCountPerDate successful plays per local calendar day, delegating
 * playback to IVideoRewardService and keeping the daily count in ILocalStorage. ShowVideo
 * increments the count only when playback returns true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infra.Core;

namespace Infra.AdVideoReward
{
    public abstract class VideoRewardBase<TResult> : IVideoReward where TResult : IVideoRewardResult
    {
        private readonly ILocalStorage _localStorage;
        private readonly IVideoRewardService _videoRewardService;
        public abstract int PlayCountPerDate { get; set; }
        public abstract TResult Result { get; }
        
        /// <summary>
        /// Defaults to the concrete type's name, so each subclass keeps a separate count; a
        /// subclass named DailyReward would use DailyReward_PlayCountPerDateKey.
        /// </summary>
        protected virtual string PlayCountPerDateKey => GetType().Name + "_PlayCountPerDateKey";

        protected VideoRewardBase(ILocalStorage localStorage, 
            IVideoRewardService videoRewardService)
        {
            _localStorage = localStorage;
            _videoRewardService = videoRewardService;
        }

        /// <summary>
        /// Example: with PlayCountPerDate 3 and two plays today, this is true while a video is
        /// available; after a third rewarded play it stays false until the local date changes.
        /// </summary>
        public virtual bool CanPlayVideo => CountCurrentDate < PlayCountPerDate && HasRewardedVideoAvailable;
        protected bool HasRewardedVideoAvailable => _videoRewardService.HasRewardedVideoAvailable;

        public async Task<bool> ShowVideo()
        {
            var result = await _videoRewardService.PlayVideo();
            
            if (result)
            {
                IncreasePlayCount();
            }

            return result;
        }

        private int CountCurrentDate => GetDateCount(DateTime.Now.Date);

        private int IncreasePlayCount()
        {
            var currentDate = DateTime.Now.Date;
            var countCurrentDate = GetDateCount(currentDate) + 1;
            // Stores a dictionary with only today's entry, so counts for earlier dates are
            // dropped.
            _localStorage.SetData(PlayCountPerDateKey,
                new Dictionary<DateTime, int>() {{currentDate, countCurrentDate}});
         
            return countCurrentDate;
        }

        private int GetDateCount(DateTime date)
        {
            // Missing data reads as empty, so a first run or new day counts as 0.
            var datePlayCounts = _localStorage.GetData<Dictionary<DateTime, int>>(PlayCountPerDateKey) ??
                                 new Dictionary<DateTime, int>();
            
            if (datePlayCounts.ContainsKey(date))
            {
                return datePlayCounts[date];
            }

            return 0;
        }
    }
}
