/*
 * Tracks achievement progress and reward state for the player. Initialize creates one counter for
 * each AchivementId enum value, and IncAchivement passes increments to the matching counter.
 * ReadyToReceive and RewardReceived record per-step state in the user's saved achievements, save
 * the user and raise events. The query methods combine configured steps from settings with those
 * saved step entries. Initialize must run before IncAchivement, or the counter list is still empty
 * and increments are silently dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Zenject;
using UserData.Achivements;
using UserData.Saves;

namespace GameSettings
{
  public class AchivementsService : IInitializable
  {
    [Inject] private readonly DiContainer _diContainer;
    [Inject] private readonly IDebugService _debugService;
    [Inject] private readonly UserData.User _user;
    [Inject] private readonly Settings _settings;

    private readonly Color DebugMessagesColor = new Color(1f, 0.78f, 0f);

    /// <summary>
    /// Filled once by Initialize, with one entry per enum value.
    /// </summary>
    private readonly List<AchivementCounter> _achivementCounters = new List<AchivementCounter>();

    #region Initialize

    public void Initialize()
    {
      var achivementIdsList = Enum.GetValues(typeof(AchivementId));

      foreach (AchivementId achivementId in achivementIdsList)
      {
        // The achievement id is passed as an extra constructor argument, alongside the container's
        // own bindings.
        var counter = _diContainer.Instantiate<AchivementCounter>(new object[] {achivementId});
        counter.Init();

        _achivementCounters.Add(counter);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Each event starts with a no-op handler, so it can be raised without a null check.
    /// </summary>
    public event Action<AchivementId> OnAchivementReadyToReceive = achivementId => { };
    public event Action<AchivementId> OnAchivementRewardReceived = achivementId => { };
    public event Action<AchivementId> OnAchivementProgressChanged = achivementId => { };

    #endregion

    /// <summary>
    /// Returns null when settings have no entry for the id.
    /// </summary>
    public Achivement GetAchivementSetings(AchivementId achivementId) => _settings.AchivementsSettings.Achivements.FirstOrDefault(a => a.Id == achivementId);
    public UserData.Saves.UserAchivement GetAchivementSaves(AchivementId achivementId) => _user.Achivements.Achivements.FirstOrDefault(a => a.AchivementId == achivementId);

    public void IncAchivement(AchivementId achivementId, int count)
    {
      _debugService.Log($"Achivement {achivementId.ToString()} by value {count.ToString()}", DebugMessagesColor);

      var counter = _achivementCounters.FirstOrDefault(a => a.AchivementId == achivementId);
      // An unknown id, or a call before Initialize, changes nothing and raises no progress event.
      if (counter == null)
        return;

      counter.Inc(count);

      OnAchivementProgressChanged(achivementId);
    }

    public void ReadyToReceive(UserAchivement userAchivement, int stepId)
    {
      // A step entry is added only once, whether or not its reward was taken, so repeated calls
      // neither duplicate it nor save nor raise the event again.
      if (userAchivement.Levels.Any(a => a.StepId == stepId))
        return;

      _debugService.Log($"Achivement ready to receive: {userAchivement.AchivementId}, with level id = {stepId}", DebugMessagesColor);

      userAchivement.Levels.Add(new UserAchivementLevel(stepId));
      _user.Save();

      OnAchivementReadyToReceive(userAchivement.AchivementId);
    }

    public void RewardReceived(AchivementId achivementId, int stepId)
    {
      // Expects a saved entry for this id. A step that was never marked ready is ignored.
      var achivement = GetAchivementSaves(achivementId);
      var level = achivement.Levels.FirstOrDefault(a => a.StepId == stepId);
      if (level == null)
        return;

      level.IsReceived = true;
      _user.Save();

      OnAchivementRewardReceived(achivementId);
    }

    public int GetAchivementActiveStateId(AchivementId achivementId)
    {
      var settings = GetAchivementSetings(achivementId);
      // Picks the first configured step, in settings order, whose reward is not yet received, and
      // falls back to the last step. Example: with steps 1, 2, 3 and only 1 received, the result
      // is 2; with all received, it is 3.
      var level = settings.Levels.FirstOrDefault(a => IsAchivementStepRewardReceived(achivementId, a.StepId) == false) ?? settings.Levels.Last();
      return level.StepId;
    }

    public bool IsAchivementStepEmpty(AchivementId achivementId, int stepId)
    {
      var achivement = GetAchivementSaves(achivementId);
      // True when no saved entry exists for the step, meaning it has not been reached yet.
      return achivement.Levels.All(a => (a.StepId == stepId) == false);
    }

    public bool IsAchivementStepReadyToReceive(AchivementId achivementId, int stepId)
    {
      var achivement = GetAchivementSaves(achivementId);
      return achivement.Levels.Any(a => a.StepId == stepId && a.IsReceived == false);
    }

    public bool IsAchivementStepRewardReceived(AchivementId achivementId, int stepId)
    {
      var achivement = GetAchivementSaves(achivementId);
      return achivement.Levels.Any(a => a.StepId == stepId && a.IsReceived);
    }

    /// <summary>
    /// A step is pending when it is saved but not received. Returns null when nothing is pending,
    /// and ExistsForDelivery applies the same test as a bool.
    /// </summary>
    public UserAchivement GetFirstReadyToReceiveAchivement() => _user.Achivements.Achivements.FirstOrDefault(a => a.Levels.Any(b => b.IsReceived == false));
    public bool ExistsForDelivery() => _user.Achivements.Achivements.Any(a => a.Levels.Any(b => b.IsReceived == false));
  }
}
