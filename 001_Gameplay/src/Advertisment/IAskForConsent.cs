/*
 * Consent prompt: Ask, a stored result that SetConsentResult can set, and OnConsentAnswer carrying
 * the answer.
 */
using System;

namespace Advertisment
{
    public interface IAskForConsent
    {
        event Action<bool> OnConsentAnswer;

        bool ConsentExists { get; }
        bool ConsentResult { get; }

        void Ask();

        void SetConsentResult(bool consent);

        bool IsAskingNeeded();
    }
}
