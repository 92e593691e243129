/*
 * Drives the full-screen consent popup. The agree and disagree buttons only record a choice and
 * swap the visible page objects, and ClosePopup reports that choice through one of two injected
 * actions. Because _result starts false, closing without pressing a button reports disagree;
 * pressing both reports the last one pressed.
 */
using System;
using UnityEngine;
using Zenject;

namespace Advertisment
{
    public class AppodealConsentPopupManager : PopupScreenFullscreen
    {
        [SerializeField] private System.Collections.Generic.List<GameObject> _startPageObjs ;
        [SerializeField] private System.Collections.Generic.List<GameObject> _agreePageObjs ;
        [SerializeField] private System.Collections.Generic.List<GameObject> _disagreePageObjs ;

        private Action _onAgreeCallback;
        private Action _onDisagreeCallback;

        private bool _result = false;

        /// <summary>
        /// Zenject calls this to supply the two actions by id. Either may be null, and ClosePopup
        /// checks for that before calling.
        /// </summary>
        [Inject]
        private void SettingParams([Inject(Id = PopupManager.OnPopupAgreeCallback)] Action onAgreeCallback,
                                   [Inject(Id = PopupManager.OnPopupDisagreeCallback)] Action onDisagreeCallback)
        {
            _onAgreeCallback = onAgreeCallback;
            _onDisagreeCallback = onDisagreeCallback;
        }

        public void AgreeButtonClick()
        {
            _result = true;

            _startPageObjs.ForEach(a => a.SetActive(false));
            _agreePageObjs.ForEach(a => a.SetActive(true));
        }

        public void DisagreeButtonClick()
        {
            _result = false;

            _startPageObjs.ForEach(a => a.SetActive(false));
            _disagreePageObjs.ForEach(a => a.SetActive(true));
        }

        public void ClosePopup()
        {
            if (_result == true)
            {
                if (_onAgreeCallback != null)
                    _onAgreeCallback();
            }
            else
            {
                if (_onDisagreeCallback != null)
                    _onDisagreeCallback();
            }
        }
    }
}
