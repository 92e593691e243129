/*
 * Supplies the start-game conditions to the base factory: a fixed list of ids "1" to "32", each
 * with a cooldown and a predicate over the user's sex, health, transport, pets or purchased goods.
 * The list and its conditions are rebuilt on every call. The lambdas capture the services, so each
 * predicate reads current values when the base filters it.
 */
using System.Collections.Generic;
using UserData;
using Zenject;

namespace Gameplay.RandomEvents
{
    public class StartGameRandomEventFactory : AbstractRandomEventFactory
    {
        /// <summary>
        /// Every condition built in this factory uses this StartGame type.
        /// </summary>
        private const RandomEventType RandomEventType = RandomEventType.StartGame;

        [Inject]
        private readonly UserPersonalityService _userPersonalityService;
        [Inject]
        private readonly UserWalletService _userWalletService;

        protected override List<RandomEventCondition> GetRandomEventsConditions()
        {
            // Cooldowns are 15, except ids "11" and "15", which have 10. Ids "4" to "10" are
            // always eligible. Ids "1" and "2" need a male user and "3" a female one. Eight ids
            // need Transport above 3, "11" needs Health below 50, and "31" and "32" need at least
            // one Pet. The remaining ids need a purchased good.
            return new List<RandomEventCondition>
            {
                CreateCondition(RandomEventType, "1", 15, () => _userPersonalityService.UserPerson.Sex == Sex.Male),
                CreateCondition(RandomEventType, "2", 15, () => _userPersonalityService.UserPerson.Sex == Sex.Male),
                CreateCondition(RandomEventType, "3", 15, () => _userPersonalityService.UserPerson.Sex == Sex.Female),
                CreateCondition(RandomEventType, "4", 15, () => true),
                CreateCondition(RandomEventType, "5", 15, () => true),
                CreateCondition(RandomEventType, "6", 15, () => true),
                CreateCondition(RandomEventType, "7", 15, () => true),
                CreateCondition(RandomEventType, "8", 15, () => true),
                CreateCondition(RandomEventType, "9", 15, () => true),
                CreateCondition(RandomEventType, "10", 15, () => true),
                CreateCondition(RandomEventType, "11", 10, () => _userWalletService.Health < 50),
                CreateCondition(RandomEventType, "12", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "13", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "14", 15, () => _userWalletService.IsGoodsPurchased("T1")),
                CreateCondition(RandomEventType, "15", 10, () => _userWalletService.IsGoodsPurchased("T2")),
                CreateCondition(RandomEventType, "16", 15, () => _userWalletService.IsGoodsPurchased("T2")),
                CreateCondition(RandomEventType, "17", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "18", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "19", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "20", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "21", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "22", 15, () => _userWalletService.Transport > 3),
                CreateCondition(RandomEventType, "23", 15, () => _userWalletService.IsGoodsPurchased("H2")),
                CreateCondition(RandomEventType, "24", 15, () => _userWalletService.IsGoodsPurchased("H3")),
                CreateCondition(RandomEventType, "25", 15, () => _userWalletService.IsGoodsPurchased("H4")),
                CreateCondition(RandomEventType, "26", 15, () => _userWalletService.IsGoodsPurchased("H5")),
                CreateCondition(RandomEventType, "27", 15, () => _userWalletService.IsGoodsPurchased("H6")),
                CreateCondition(RandomEventType, "28", 15, () => _userWalletService.IsGoodsPurchased("H7")),
                CreateCondition(RandomEventType, "29", 15, () => _userWalletService.IsGoodsPurchased("H8")),
                CreateCondition(RandomEventType, "30", 15, () => _userWalletService.IsGoodsPurchased("H9")),
                CreateCondition(RandomEventType, "31", 15, () => _userWalletService.Pet >= 1),
                CreateCondition(RandomEventType, "32", 15, () => _userWalletService.Pet >= 1)
            };
        }

        /// <summary>
        /// Creates the condition through the container so its injected RandomEventsService is
        /// filled, which IsAvailable needs for the cooldown check; the array gives the constructor
        /// arguments in order.
        /// </summary>
        private RandomEventCondition CreateCondition(RandomEventType randomEventType, string id, int cooldown, RandomEventCondition.IsRandomEventAvailable IsAvailable)
        {
            return _diContainer.Instantiate<RandomEventCondition>(new object[]
            {
                randomEventType,
                id,
                cooldown,
                IsAvailable,
            });
        }
    }
}
