/*
 * Decides whether the player must be asked for data-use consent by checking the device region
 * against a fixed country list. The answer is stored in two persisted booleans. Ask opens the
 * consent popup with two actions that call SetConsentResult, which saves the answer and raises
 * OnConsentAnswer for waiting listeners such as the ad setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace Advertisment
{
    public class AskForConsent : IAskForConsent
    {
        #region behavior

        public event Action<bool> OnConsentAnswer = result => { };

        #endregion

        #region Zenject

        [Inject]
        private readonly PopupManager _popupManager;

        #endregion

        /// <summary>
        /// Outside the listed regions both properties read true without touching prefs, so consent
        /// counts as given; inside them the stored values are returned.
        /// </summary>
        public bool ConsentExists { get { return !IsAskingNeeded() || _consentExists.Value; } }
        public bool ConsentResult { get { return !IsAskingNeeded() || _consentResult.Value; } }

        private readonly SerializedPrefsBool _consentExists = new SerializedPrefsBool("APPODEAL_CONSENT_EXISTS", false);
        private readonly SerializedPrefsBool _consentResult = new SerializedPrefsBool("APPODEAL_CONSENT_RESULT", false);

        public void Ask()
        {
            if (!IsAskingNeeded() || _consentExists.Value)
                return;

            _popupManager.ShowPopup(PopupId.AppodealAskForConsent,
                                     callback: null,
                                     args: new object[] { (System.Action)(() => { SetConsentResult(true); }), 
                                                                (System.Action)(() => { SetConsentResult(false); }) });
        }

        /// <summary>
        /// Writes existence before the result and raises the event last, so a listener reading
        /// ConsentExists or ConsentResult sees the new answer.
        /// </summary>
        public void SetConsentResult(bool consent)
        {
            _consentExists.Value = true;
            _consentResult.Value = consent;
            OnConsentAnswer(consent);
        }

        public bool IsAskingNeeded()
        {
            return _countryCodes.Contains(PreciseLocale.GetRegion());
        }

        private readonly List<string> _countryCodes = new List<string>()
        {
            "BE", "EL", "LT", "PT",
            "BG", "ES", "LU", "RO",
            "CZ", "FR", "HU", "SI",
            "DK", "HR", "MT", "SK",
            "DE", "IT", "NL", "FI",
            "EE", "CY", "AT", "SE",
            "IE", "LV", "PL", "GB",
            "CH", "NO", "IS", "LI",
            "GR", "US", "CA", "MX"
        };
    }
}
