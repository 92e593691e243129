/*
 * Shows one day of the daily reward track. On wake it writes that day's bonus into each label, and
 * Refresh picks the completed, active or closed look from the entry counter.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Zenject;

public class DailyRewardView : MonoBehaviour
{
    [Inject]
    private readonly UserSessionInfoService _userSessionInfoService;
    
    [SerializeField]
    private int _dayId;

    [SerializeField]
    private GameObject _completedState;
    
    [SerializeField]
    private GameObject _activeState;
    
    [SerializeField]
    private GameObject _closeState;

    [SerializeField]
    private List<TextMeshPro> _rewardValueLabels = new List<TextMeshPro>();

    public int DayId => _dayId;

    private void Awake()
    {
        var rewardValue = _userSessionInfoService.GetDailyBonusValue(_dayId).ToString();
        _rewardValueLabels.ForEach(a => a.text = rewardValue);
    }

    public void Refresh(int dailyEntryCounter)
    {
        // Exactly one state is shown: with _dayId 3, a counter of 4 gives completed, 3 gives
        // active and 2 gives closed.
        _completedState.SetActive(dailyEntryCounter > _dayId);
        _activeState.SetActive(dailyEntryCounter == _dayId);
        _closeState.SetActive(dailyEntryCounter < _dayId);
    }
}
