/*
 * One gym difficulty level: the timing, click target and health bonus are fixed at construction,
 * while the reported weight also depends on the user's personality data, read through an injected
 * service.
 */
using UserData;
using UnityEngine;
using Zenject;

namespace MiniGames.Gym
{
    public class GymDifficulty : AbstractMiniGameDifficulty
    {
        [Inject] private readonly UserPersonalityService _userPersonalityService;
        
        public GymDifficulty(MiniGameDifficultyId miniGameDifficultyId, int weight, 
            float delayTime, int clicksCount, int healthBonus) : base(miniGameDifficultyId)
        {
            _weight = weight;
            DelayTime = delayTime;
            ClicksCount = clicksCount;
            HealthBonus = healthBonus;
        }

        public float DelayTime { get; }
        public int ClicksCount { get; }
        public int HealthBonus { get; }

        private readonly int _weight;

        /// <summary>
        /// The field injection must have run before this is read, so instances are created through
        /// the container. With a partner person created and a female user person, integer division
        /// halves the weight, so 25 gives 12.
        /// </summary>
        public int Weight
        {
            get
            {
                return _userPersonalityService.IsPartnerPersonCreated &&
                       _userPersonalityService.UserPerson.Sex == Sex.Female
                    ? _weight / 2
                    : _weight;
            }
        }
    }
}
