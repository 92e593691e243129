/*
 * Keeps the user's energy, pending pay, random-event cooldowns and mini-game sessions current
 * across offline time and live play. Initialize runs once at start-up. It credits energy earned
 * while the app was closed, pays any salary left pending and ages random-event cooldowns by one
 * step. Tick then runs every frame, filling the saved EnergyTimer fraction toward the next energy
 * point and restoring mini-game sessions from their last change time. All energy changes go
 * through UserWalletService, so its clamping to the maximum, saving and change event apply here
 * too.
 */
using Zenject;
using System;
using GameSettings;
using UnityEngine;
using UserData.Saves;

namespace UserData
{
    public class UserCorrectorsAndTimers : IInitializable, ITickable
    {
        /// <summary>
        /// Base time to restore one energy point: 2 minutes 30 seconds, or 150 s. The wallet's
        /// restore coefficient scales it.
        /// </summary>
        public static readonly TimeSpan EnergyRestoreTime = new TimeSpan(0, 0, 2, 30);
        private const string DebugTag = "User_Correctors_And_Timers";
        private const string TimerFormatString = "{0}:{1}";
        [Inject] private readonly IDebugService _debugService;
        [Inject] private readonly ITimeService _timeService;
        [Inject] private readonly User _user;
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly UserSessionInfoService _userSessionInfoService;
        [Inject] private readonly UserWorkService _userWorkService;
        [Inject] private readonly MiniGamesService _miniGamesService;
        
        private readonly Color DebugMessageColor = new Color(0.98f, 0.42f, 0);
        
        /// <summary>
        /// Progress toward the next energy point as a fraction from 0 to 1, kept in the session
        /// info so it survives restarts. Every set clamps the value and saves the user.
        /// </summary>
        private float EnergyTimer
        {
            get => _user.UserSessionInfo.EnergyTimer;
            set
            {
                _user.UserSessionInfo.EnergyTimer = Mathf.Clamp01(value);
                _user.Save();
            }
        }

        /// <summary>
        /// Seconds needed for one energy point. For example, coefficient 0.7 gives 0.7 × 150 = 105
        /// s, and 1.3 gives 195 s.
        /// </summary>
        private float _currentRestoreTimeInSeconds 
            => _userWalletService.EnergyResrotingCoef * (float)EnergyRestoreTime.TotalSeconds;

        public string EnergyResoreTimerString
        {
            get
            {
                // Both parts are rounded up to whole seconds before subtracting. For example, 150
                // s per point and EnergyTimer 0.5 give 150 − 75 = 75 s, which shows as 01:15.
                TimeSpan timeSpan = 
                    new TimeSpan(0, 0, 0, Mathf.CeilToInt(_currentRestoreTimeInSeconds)) 
                    - new TimeSpan(0, 0, 0, Mathf.CeilToInt(EnergyTimer * _currentRestoreTimeInSeconds));
                
                return string.Format(TimerFormatString, timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
            }
        }

        public void Initialize()
        {
            // Energy is credited first, from the time between the last save and now.
            CorrectEnergy();
            CorrectWork();
            CorrectRandomEvents();
        }

        public void Tick()
        {
            RestoreEnergy();
            RestoreMiniGames();
        }

        private void CorrectEnergy()
        {
            // On the first start there is no earlier save time to measure offline time from, so no
            // energy is credited.
            if(_userSessionInfoService.IsFirstStart)
                return;

            // Offline time is the gap in seconds between the time service's current time and the
            // user's last update time.
            float offlineTime = (float) (_timeService.CurrentDateTime - _user.LastUpdatedTime).TotalSeconds;
            RestoreEnergyAppBackground(offlineTime);
            DebugMessage($"Returning from offline with time {offlineTime.ToString()} in seconds");
        }

        private void CorrectWork()
        {
            if(!_userWorkService.IsPayroll)
                return;
            
            _userWorkService.RecieptSalary();
        }
        
        private void CorrectRandomEvents()
        {
            // Each start counts as one step. Every counter drops by one, and any that reach zero
            // or below are removed, so a counter of 1 expires on this start.
            _user.RandomEvents.RandomEventsCooldowns.ForEach(a => a.Counter--);
            _user.RandomEvents.RandomEventsCooldowns.RemoveAll(a => a.Counter <= 0);
            
            _user.Save();
        }

        private void RestoreEnergy()
        {
            // No progress builds while energy is full, so the timer keeps its fraction until
            // energy drops below the maximum again.
            if(_userWalletService.Energy == _userWalletService.EnergyMaxValue)
                return;

            // Adds this frame's share of a point. For example, a 0.02 s frame at 150 s per point
            // adds about 0.000133.
            EnergyTimer += Time.deltaTime/_currentRestoreTimeInSeconds;

            if(EnergyTimer < 1f)
                return;

            // Any overshoot past 1 is discarded when the timer resets, and the new point then goes
            // through the wallet's clamped setter.
            EnergyTimer = 0;
            _userWalletService.Energy += 1;
        }

        public void RestoreEnergyAppBackground(float time)
        {
            // Converts partial progress back to seconds and adds the offline time. For example, at
            // 150 s per point, timer 0.4 (60 s) plus 400 s gives 460 s, which makes 3 points with
            // 10 s left over.
            float result = EnergyTimer * _currentRestoreTimeInSeconds + time;
            int restoredEnergy = Mathf.FloorToInt(result/_currentRestoreTimeInSeconds);

            if (restoredEnergy > 0)
            {
                // The wallet setter caps the result at EnergyMaxValue, so a long absence cannot
                // overfill energy.
                _userWalletService.Energy += restoredEnergy;
            }

            // Keeps only the leftover seconds as the new fraction. In the example above that is 10
            // / 150 ≈ 0.067.
            EnergyTimer = (result - restoredEnergy * _currentRestoreTimeInSeconds) / _currentRestoreTimeInSeconds;
        }

        private void RestoreMiniGames()
        {
            RestoreMiniGame(MiniGameId.gym);
            RestoreMiniGame(MiniGameId.karaoke);
            RestoreMiniGame(MiniGameId.exchange);
            RestoreMiniGame(MiniGameId.roulette);
        }

        private void RestoreMiniGame(MiniGameId miniGameId)
        {
            var miniGameSettings = _miniGamesService.GetMiniGameSettings(miniGameId);

            // A mini-game without settings is skipped.
            if(miniGameSettings == null)
                return;
            
            // Sessions are not restored while the count is already at the configured maximum.
            if(_miniGamesService.GetGameSessionsCount(miniGameId) >= miniGameSettings.MaxGameSessionCount)
                return;

            // Counts whole restore intervals since the game's last change time. For example, 250 s
            // elapsed at 120 s per session gives 2.
            int restoredCount = Mathf.FloorToInt((float) (_timeService.CurrentDateTime - _miniGamesService.GetGameLastChangeTime(miniGameId)).TotalSeconds/miniGameSettings.RestoreTimeInSeconds);

            if (restoredCount <= 0) 
                return;
            
            _miniGamesService.RestoreGame(miniGameId, restoredCount, true);
        }

        
        public void DebugMessage(string message)
        {
            _debugService.Log(DebugTag, message, DebugMessageColor);
        }
    }
}
