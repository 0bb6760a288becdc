/*
 * Static holder for the player's progress. It loads progress lazily from local storage, and
 * creates it with starting energy and coins when none is stored. Initialize must run before the
 * first read or save, because loading and creating both use the storage and config it sets. Every
 * save goes through Store, which increments CachedId before writing.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using Game.Scripts.Data;
using Infra.Core;
using UnityEngine;

namespace ColorGarden
{
    public static class PlayerProgression
    {
        private static ILocalStorage _localStorage;
        private static GameResourcesConfig _resourcesConfig;
        private static PlayerProgressData _progress;

        /// <summary>
        /// Becomes true only when GetPlayerProgress creates new progress; this class never sets it
        /// back to false.
        /// </summary>
        public static bool FirstLaunch { get; set; }

        public static void Initialize(ILocalStorage localStorage, GameResourcesConfig resourcesConfig)
        {
            _localStorage = localStorage;
            _resourcesConfig = resourcesConfig;
        }

        public static PlayerProgressData GetPlayerProgress()
        {
            // Storage is read only on the first call. Later calls return the cached object, so
            // later changes in storage are not picked up.
            if (_progress == null)
            {
                _progress = _localStorage.GetData<PlayerProgressData>();
                if (_progress == null)
                {
                    _progress = CreateNewProgress();
                    FirstLaunch = true;
                }
            }

            return _progress;
        }

        public static void SetPlayerProgress(PlayerProgressData progress)
        {
            _progress = progress;
            Store();
        }

        public static void SavePlayerProgress()
        {
            // If progress has already been stored (CachedId above 0) but the PlayerPrefs key named
            // after PlayerProgressData is missing, fresh progress replaces the cached object
            // before storing. A null cache makes the check false, and Store then loads or creates
            // the progress.
            if (_progress?.CachedId > 0 && !PlayerPrefs.HasKey(nameof(PlayerProgressData)))
            {
                _progress = CreateNewProgress();
            }

            Store();
        }

        private static void Store()
        {
            var progress = GetPlayerProgress();
            // Incremented on every write, so a value above 0 marks progress that has already gone
            // through Store.
            progress.CachedId++;
            _localStorage.SetData(progress);
        }

        private static PlayerProgressData CreateNewProgress()
        {
            var progress = new PlayerProgressData();
            progress.GameWealth.BlockEnergy.Amount = _resourcesConfig.StartEnergy;
            progress.GameWealth.PaidCoins.Amount = _resourcesConfig.StartCoinsForNewUsers;
            progress.GameWealth.PaidCoins.LastAccumulationCoinsDate = DateTime.Now;
            return progress;
        }
    }
}
