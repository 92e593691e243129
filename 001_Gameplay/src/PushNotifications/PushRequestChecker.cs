#region

using Zenject;

#endregion

namespace PushNotifications
{
    public class PushRequestChecker
        : IPushRequestChecker
    {
        private const string IsPopupShowPrefsName = "PUSH_REQUEST_SHOWED";

        [Inject]
        private readonly PushController _pushController;

        private SerializedPrefsBool _isShowed;

        protected SerializedPrefsBool IsShowed => _isShowed ?? (_isShowed = new SerializedPrefsBool(IsPopupShowPrefsName, false));

        /// <summary>
        /// Показывался ли запрос на показ пушей
        /// </summary>
        /// <returns>True если показался первый раз (поэтому можно выполнить какой либо кейс)</returns>
        public virtual bool CheckPushRequest()
        {
            if (!_pushController.IsAvailable && !IsShowed.Value)
            {
                IsShowed.Value = true;
                return true;
            }

            return false;
        }
    }
}
