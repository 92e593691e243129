/*
 * Checks whether the user meets a requirement of a given type and level. Clothes, transport, house
 * and pet compare the highest level of bought goods from UserWalletService. Relations compares the
 * activity level. Any other requirement type returns false.
 */
using GameSettings;
using Zenject;

namespace UserData
{
    public class UserRequirementService
    {
        [Inject] private readonly UserWalletService _userWalletService;
        [Inject] private readonly UserActivitiesService _userActivitiesService;
        
        /// <summary>
        /// The level is a minimum, so an equal value passes. For example, house level 2 meets a
        /// requirement of 2.
        /// </summary>
        public bool CompareRequirement(RequirementType requirementType, int level)
        {
            switch (requirementType)
            {
                case RequirementType.Clothes:
                    return _userWalletService.Clothes >= level;
                case RequirementType.Transport:
                    return _userWalletService.Transport >= level;
                case RequirementType.House:
                    return _userWalletService.House >= level;
                case RequirementType.Pet:
                    return _userWalletService.Pet >= level;
                case RequirementType.Relations:
                    return _userActivitiesService.GetActivityLevel(UserActivityType.Relations) >= level;
            }

            return false;
        }
    }
}
