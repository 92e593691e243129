/*
 * Support mail: the subject names the app and its version, the body (made once at Initialize)
 * leaves room for the message above the platform and build details; OpenMailTemplate opens the
 * mail app through a mailto link.
 */
using System;
using Localization;
using UnityEngine;
using Zenject;

namespace Feedback
{
    public class FeedbackController : IInitializable
    {
        [Inject]
        protected readonly ILocalizationController _localizationController;

        private string _feedbackBody;

        public virtual void Initialize()
        {
            _feedbackBody = string.Format("\n\n\n----------\nPlatform: {0}\nApp version: {1} ({2})",
                Application.platform, Application.version, BuildVersionHolder.GetVersion());
        }

        public virtual string GetFeedbackSubject()
        {
            return string.Format("{0} {1} feedback", _localizationController.GetText("Common.AppName"), Application.version);
        }

        public virtual string GetFeedbackBody()
        {
            return _feedbackBody;
        }

        public void OpenMailTemplate(string email, string subject, string body)
        {
            Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}",
                email, Uri.EscapeDataString(subject ?? string.Empty), Uri.EscapeDataString(body ?? string.Empty)));
        }
    }
}
