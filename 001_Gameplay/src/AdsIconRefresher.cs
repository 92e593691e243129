/*
 * Swaps an ads icon between an active and an inactive sprite every two seconds while enabled,
 * depending on whether a rewarded ad is available; the first check runs 0.1 s after enabling.
 */
using UnityEngine;
using Zenject;

public class AdsIconRefresher : MonoBehaviour
{
    [Inject]
    private readonly AdvertismentController _advertismentController;
    
    [SerializeField]
    private tk2dSprite _adsIconSprite;

    private void OnEnable()
    {
        InvokeRepeating(nameof(UpdateSprite), 0.1f, 2);
    }

    private void OnDisable()
    {
        CancelInvoke(nameof(UpdateSprite));
    }

    private void UpdateSprite()
    {
        _adsIconSprite.SetSprite(_advertismentController.IsAvailable(Advertisment.AdType.Rewarded)
            ? "advertising"
            : "advertisingInactive");
    }
}
