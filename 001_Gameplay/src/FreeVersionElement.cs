/*
 * Hides its object in builds without in-app purchases, or once everything is unlocked. It checks
 * on enable and on OnUnlockAll; after hiding, OnDisable drops the subscription, so the object
 * stays hidden.
 */
using Common.ContentService;
using UnityEngine;
using Zenject;

public class FreeVersionElement : MonoBehaviour
{
    [Inject] private IContentService _contentService;

    private void CheckFullVersion()
    {
        if (!_contentService.InAppsEnabled || _contentService.IsUnlockAll)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        _contentService.OnUnlockAll += CheckFullVersion;
        CheckFullVersion();
    }

    private void OnDisable()
    {
        _contentService.OnUnlockAll -= CheckFullVersion;
    }
}
