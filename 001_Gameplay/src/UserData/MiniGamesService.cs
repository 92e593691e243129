/*
 * Tracks how many sessions of each mini-game the player has left, using counters stored on the
 * saved user and limits from the mini-game settings. Starting a game spends a session and
 * restoring adds sessions back, up to the maximum. Both save the user and raise
 * OnMiniGameSessionsChanged. Slots and roulette share one casino counter and both use roulette's
 * settings. Timer strings compare the counter's stored times with the time service's current time,
 * and a fixed map links each mini-game to its level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UnityEngine;
using Zenject;

namespace UserData
{
    public class MiniGamesService
    {
        [Inject] private readonly ITimeService _timeService;
        [Inject] private readonly User _user;
        [Inject] private readonly Settings _settings;
        
        /// <summary>
        /// Minimum gap between ad watches: ten minutes.
        /// </summary>
        private const int DoublingCooldownInSeconds = 600;

        public event Action<MiniGameId> OnMiniGameSessionsChanged = miniGameId => { };

        /// <summary>
        /// One entry per mini-game. The reverse lookups below search its values.
        /// </summary>
        private Dictionary<MiniGameId, LevelId> _gameToLevelIds;

        public MiniGamesService()
        {
            _gameToLevelIds = new Dictionary<MiniGameId, LevelId>
            {
                {MiniGameId.gym, LevelId.Gym},
                {MiniGameId.karaoke, LevelId.Karaoke},
                {MiniGameId.slots, LevelId.Slots},
                {MiniGameId.roulette, LevelId.Roulette},
                {MiniGameId.exchange, LevelId.Exchange}
            };
        }

        public void StartGame(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            var settings = GetMiniGameSettings(miniGameId);
            if (counter == null || settings == null) return;

            // The restore countdown starts when the count first drops below the maximum, so
            // LastChangeTime is stamped only when spending from a full counter. Example: with a
            // maximum of 3, a start at count 3 stamps the time and leaves 2, while a later start
            // at 2 keeps the running timer.
            if (counter.Count == settings.MaxGameSessionCount)
            {
                counter.LastChangeTime = _timeService.CurrentDateTime;
            }
            // Check IsGameAvailable before calling, because this subtracts one whatever the
            // current count is.
            counter.Count = counter.Count - 1;
            _user.Save();
            OnMiniGameSessionsChanged(miniGameId);
        }

        public void RestoreGame(MiniGameId miniGameId,  int count, bool buyTimer = false)
        {
            var logString = $"Restored miniGame = {miniGameId}, count = {count}";
            logString.LogEditor(Color.magenta);
            var counter = GetMiniGameCounter(miniGameId);
            var settings = GetMiniGameSettings(miniGameId);
            if (counter == null || settings == null) return;
            var oldCount = counter.Count;
            // The clamp keeps the count between zero and the maximum, so a negative count removes
            // sessions and any excess is dropped. Example: maximum 3, count 2, restore 5 gives 3.
            counter.Count = Mathf.Clamp(counter.Count + count, 0, settings.MaxGameSessionCount);
            // For bought sessions, the restore timer moves forward one restore period per session
            // actually added. Example: with a 300 s period, going from count 1 to 3 moves
            // LastChangeTime 600 s later.
            if (buyTimer && counter.Count > oldCount)
            {
                counter.LastChangeTime =
                    counter.LastChangeTime.AddSeconds(settings.RestoreTimeInSeconds * (counter.Count - oldCount));
            }
            _user.Save();
            OnMiniGameSessionsChanged(miniGameId);
        }

        public int GetGameSessionsCount(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            if (counter == null) return 0;
            return counter.Count;
        }

        public DateTime GetGameLastChangeTime(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            // An unknown game gives DateTime's default value, its minimum.
            if (counter == null) return default(DateTime);
            return counter.LastChangeTime;
        }

        public bool IsGameAvailable(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            if (counter == null) return false;
            return counter.Count > 0;
        }

        public void AdsWatched(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            if (counter == null) return;
            counter.LastWatchAdsTime = _timeService.CurrentDateTime;
            _user.Save();
        }

        public bool IsAdsAvailable(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            if (counter == null) return false;
            // Strictly more than 600 seconds must have passed since the last recorded watch.
            return (_timeService.CurrentDateTime - counter.LastWatchAdsTime).TotalSeconds > DoublingCooldownInSeconds;
        }

        public string GetAdsTimerString(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            if (counter == null) return string.Empty;
            // Elapsed seconds are taken modulo the cooldown, so the remaining time wraps rather
            // than going negative. Example: 650 s elapsed gives 50, leaving 550 s, shown as
            // "09:10".
            var timer = Mathf.RoundToInt((float)(_timeService.CurrentDateTime - counter.LastWatchAdsTime).TotalSeconds %
                                         DoublingCooldownInSeconds);

            var timeSpan = new TimeSpan(0, 0, 0, DoublingCooldownInSeconds - timer);

            // Only the minutes and seconds parts are printed; hours do not appear.
            return $"{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
        }
        
        public string GetRestoreGameTimer(MiniGameId miniGameId)
        {
            var counter = GetMiniGameCounter(miniGameId);
            var settings = GetMiniGameSettings(miniGameId);
            if (counter == null || settings == null) return string.Empty;
            // Uses the same modulo scheme with the game's restore period. Example: a 300 s period
            // with 320 s elapsed leaves 280 s, shown as "04:40".
            var timer = Mathf.RoundToInt((float)(_timeService.CurrentDateTime - counter.LastChangeTime).TotalSeconds %
                                         settings.RestoreTimeInSeconds);

            var timeSpan = new TimeSpan(0, 0, 0, settings.RestoreTimeInSeconds - timer);

            return $"{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
        }

        /// <summary>
        /// Gym and karaoke counters are returned as stored. Exchange and casino counters are
        /// created on the user when absent, then returned. Other ids return null, which each public
        /// method turns into no action or a default value.
        /// </summary>
        private UserData.Saves.MiniGamesCounter GetMiniGameCounter(MiniGameId miniGameId)
        {
            switch (miniGameId)
            {
                case MiniGameId.gym:
                    return _user.MiniGames.GymCounter;
                case MiniGameId.karaoke:
                    return _user.MiniGames.KaraokeCounter;
                case MiniGameId.exchange:
                    if (_user.MiniGames.ExchangeCounter == null)
                    {
                        _user.MiniGames.CreateExchangeCounter();
                    }
                    return _user.MiniGames.ExchangeCounter;
                case MiniGameId.slots:
                case MiniGameId.roulette:
                    if (_user.MiniGames.CasinoCounter == null)
                    {
                        _user.MiniGames.CreateCasinoCounter();
                    }
                    return _user.MiniGames.CasinoCounter;
            }

            return null;
        }

        public LevelId GetMiniGameLevelId(MiniGameId miniGameId)
        {
            // A game missing from the map yields the default LevelId.
            _gameToLevelIds.TryGetValue(miniGameId, out var levelId);
            return levelId;
        }

        public bool IsLevelMiniGame(LevelId levelId)
        {
            return _gameToLevelIds.Any(a => a.Value == levelId);
        }

        public MiniGameId GetLevelIdMiniGame(LevelId levelId)
        {
            // With no matching level, FirstOrDefault gives a default pair and so the default
            // MiniGameId; call IsLevelMiniGame first to tell the cases apart.
            return _gameToLevelIds.FirstOrDefault(a => a.Value == levelId).Key;
        }

        public MiniGameSettings GetMiniGameSettings(MiniGameId miniGameId)
        {
            // Slots borrows roulette's settings entry.
            if (miniGameId == MiniGameId.slots)
                miniGameId = MiniGameId.roulette;
            
            return _settings.MiniGamesSettings.Games.FirstOrDefault(a => a.MiniGameId == miniGameId);
        }

    }
}
