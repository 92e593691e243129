/*
 * Keeps one progress holder per activity type and forwards every query or click to the holder of
 * the given type. The holders are created through the DI container in Initialize. Holder events
 * are relayed to this service's subscribers. Clicks and completions are re-raised unchanged, while
 * a level-up also bumps an achievement, plays a sound and makes the other holders re-check their
 * level completion. Any shop purchase makes every holder re-check as well. Initialize must run
 * before any other public method, since the holder map is null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UnityEngine;
using UserData;
using Zenject;

public class UserActivitiesService : IInitializable
{
    /// <summary>
    /// Events start with empty handlers, so they can be raised without a null check even when
    /// nobody has subscribed.
    /// </summary>
    public event Action<UserActivityType> OnLevelUp = activityType => { };
    public event Action<UserActivityType, string> OnClickAction = (activityType, actionId) => { };
    public event Action<UserActivityType, string> OnCompleteAction = (activityType, actionId) => { };

    [Inject] private readonly DiContainer _diContainer;
    [Inject] private readonly Settings _settings;
    [Inject] private readonly SoundManager _soundManager;
    [Inject] private readonly UserWalletService _userWalletService;
    [Inject] private readonly AchivementsService _achivementsService;

    /// <summary>
    /// Filled once in Initialize. Relations, Politics, ShowBusiness and StartUp are its only keys.
    /// </summary>
    private Dictionary<UserActivityType, AbstractUserActivityHolder> _activities;

    public void Initialize()
    {
        // Instantiate goes through the container, so each holder gets its own injected
        // dependencies.
        _activities = new Dictionary<UserActivityType, AbstractUserActivityHolder>
        {
            {UserActivityType.Relations, _diContainer.Instantiate<RelationsActivityHolder>()},
            {UserActivityType.Politics, _diContainer.Instantiate<PoliticsActivityHolder>()},
            {UserActivityType.ShowBusiness, _diContainer.Instantiate<ShowBusinessActivityHolder>()},
            {UserActivityType.StartUp, _diContainer.Instantiate<StartUpActivityHolder>()},
        };
        // Every holder's events are routed into this service's handlers, so outside code
        // subscribes in one place for all four activities.
        foreach (KeyValuePair<UserActivityType, AbstractUserActivityHolder> activityKeyValue in _activities)
        {
            activityKeyValue.Value.OnLevelUp += LevelUpHandler;
            activityKeyValue.Value.OnClickAction += ClickActionHandler;
            activityKeyValue.Value.OnCompleteAction += CompleteActionHandler;
        }
        _userWalletService.OnGoodsPurchased += GoodsPurchasedHandler;
    }

    private void LevelUpHandler(UserActivityType activityType)
    {
        // Each activity has its own level achievement, raised by one per level gained. A type
        // outside these four cases skips the achievement but still fires the event and sound.
        switch (activityType)
        {
            case UserActivityType.ShowBusiness:
                _achivementsService.IncAchivement(AchivementId.ActivityLevelShowBusiness, 1);
                break;
            
            case UserActivityType.Politics:
                _achivementsService.IncAchivement(AchivementId.ActivityLevelPolitics, 1);
                break;
            
            case UserActivityType.StartUp:
                _achivementsService.IncAchivement(AchivementId.ActivityLevelStartUp, 1);
                break;
            
            case UserActivityType.Relations:
                _achivementsService.IncAchivement(AchivementId.ActivityLevelRelations, 1);
                break;
        }
        OnLevelUp(activityType);
        _soundManager.PlaySfx("s_newGood_default");
        // Runs after OnLevelUp and the sound. Only the holders other than the one that levelled up
        // re-check their level completion; ToList takes the filtered pairs before iterating them.
        _activities.Where(a => a.Key != activityType).ToList().ForEach(a =>
        {
            a.Value.CheckCompletingLevel();
        }); 
    }

    private void ClickActionHandler(UserActivityType activityType, string actionId) => OnClickAction(activityType, actionId);
    private void CompleteActionHandler(UserActivityType activityType, string actionId) => OnCompleteAction(activityType, actionId);

    private void GoodsPurchasedHandler(ShopGoodsType goodsType, string id)
    {
        // Any purchase, of any goods type, makes all four holders re-check their level completion.
        _activities.ToList().ForEach(a => a.Value.CheckCompletingLevel());
    }

    /// <summary>
    /// Returns null for a type not in the map. The public wrappers below dereference the result
    /// directly, so they expect one of the four registered types.
    /// </summary>
    private AbstractUserActivityHolder GetActivity(UserActivityType activityType)
    {
        _activities.TryGetValue(activityType, out var activity);
        return activity;
    }

    public int GetActivityLevel(UserActivityType activityType)
    {
        return GetActivity(activityType).CurrentLevel;
    }

    public int GetActionSavedClicksCount(UserActivityType activityType, string id)
    {
        return GetActivity(activityType).GetActionSavedClicksCount(id);
    }

    public void ActionClick(UserActivityType activityType, string actionId)
    {
        GetActivity(activityType).ActionClick(actionId);
    }

    public string GetCurrentActionId(UserActivityType activityType)
    {
        return GetActivity(activityType).GetCurrentActionId();
    }

    public AbstractAction GetCurrentAction(UserActivityType activityType)
    {
        return GetActivity(activityType).GetCurrentAction();
    }

    public bool IsActionCompleted(UserActivityType activityType, string actionId)
    {
        return GetActivity(activityType).IsActionCompleted(actionId);
    }

    public void SetLevel(UserActivityType activityType, int level)
    {
        GetActivity(activityType).SetLevel(level);
    }

    public bool RandomEventNeedToShow(UserActivityType activityType, string actionId)
    {
        return GetActivity(activityType).RandomEventNeedToShow(actionId);
    }

    public void CompleteCurrentAction(UserActivityType activityType)
    {
        GetActivity(activityType).CompleteCurrentAction();
    }

    public void ResetCurrentAction(UserActivityType activityType)
    {
        GetActivity(activityType).ResetCurrentAction();
    }

    /// <summary>
    /// Click actions are judged by the wallet's check. Requirement actions either defer to the
    /// Relations activity's current action or need enough money for the matching in-game goods. Any
    /// other action type counts as unavailable.
    /// </summary>
    public bool IsActionAvailable(AbstractAction action)
    {
        if (action is ProgressiveClickAction progressiveClickAction)
            return _userWalletService.CheckAction(progressiveClickAction, false);

        if (action is RequirementAction requirementAction)
        {
            // A Relations requirement is met when the Relations activity's own current action is
            // available, which calls back into this method for that action.
            if (requirementAction.RequirementType == RequirementType.Relations)
            {
                return IsCurrentActionAvailable(UserActivityType.Relations);
            }
            
            // Goods are matched by level, by in-game purchase type, and by comparing the
            // requirement type and goods type enum names as text, so the two enums must share
            // member names. For example, a requirement of type X at level 3 matches in-game goods
            // whose type is named X at level 3.
            var goodsSettings = _settings.ShopGoodsSettings
                .Goods.FirstOrDefault(a => a.Level == requirementAction.RequirementLevel
                && a.ShopGoodsPurchaseType == ShopGoodsPurchaseType.ingame
                && string.Equals(requirementAction.RequirementType.ToString(), a.GoodsType.ToString()));

            // With no matching goods entry, the requirement counts as unmet.
            if (goodsSettings == null)
                return false;

            // Money only has to reach the price; nothing is spent here.
            return _userWalletService.Money >= goodsSettings.Price;
        }

        return false;
    }

    public bool IsCurrentActionAvailable(UserActivityType userActivityType)
    {
        var currentAction =  GetCurrentAction(userActivityType);
        return IsActionAvailable(currentAction);
    }

    /// <summary>
    /// Relations is left out of the comparison. Ties return every tied type: levels 4, 4 and 2 for
    /// Politics, ShowBusiness and StartUp give Politics and ShowBusiness.
    /// </summary>
    public List<UserActivityType> GetMaxLevelActivities()
    {
        var activityLevelDictionary = new Dictionary<UserActivityType, int>
        {
            {UserActivityType.Politics, GetActivityLevel(UserActivityType.Politics)},
            {UserActivityType.ShowBusiness, GetActivityLevel(UserActivityType.ShowBusiness)},
            {UserActivityType.StartUp, GetActivityLevel(UserActivityType.StartUp)},
        };
        var maxActivityLevel = Mathf.Max(activityLevelDictionary[UserActivityType.Politics],
            activityLevelDictionary[UserActivityType.ShowBusiness],
            activityLevelDictionary[UserActivityType.StartUp]);
        return activityLevelDictionary
            .Where(a => a.Value == maxActivityLevel)
            .Select(a => a.Key)
            .ToList();
    }
}
