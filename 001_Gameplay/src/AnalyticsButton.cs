/*
 * Holds a click item, a category and steps set in the inspector, and hooks SendYMAnalytics to the
 * item's click while enabled; both hooking and unhooking are skipped when no item is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsButton : MonoBehaviour
{
    [SerializeField] private tk2dUIItem uiItem;
    [SerializeField] private string category;
    [SerializeField] private List<string> steps;


    private void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnClick += SendYMAnalytics;
        }
    }

    private void OnDisable()
    {
        if (uiItem)
        {
            uiItem.OnClick -= SendYMAnalytics;
        }
    }

    private void SendYMAnalytics()
    {
    }
}
