/*
 * A consent provider that never asks. It reports that a consent answer exists and that the answer
 * is false. Ask and SetConsentResult do nothing.
 */
using System;

namespace Advertisment
{
    public class WithOutConsent : IAskForConsent
    {
        public event Action<bool> OnConsentAnswer = (bool result) => { };

        public bool ConsentExists => true;
        public bool ConsentResult => false;

        public void Ask() { }

        public void SetConsentResult(bool consent) { }
        public bool IsAskingNeeded() => false;
    }
}
