/*
 * Fills every localized label with the connection-to-store text, formatted with a fixed store
 * name.
 */
using ArabicSupport;
using Localization;
using TMPro;
using Zenject;

namespace InAppPurchasing
{
    public class InAppConnectionToStoreLabel : LocalizationLabel
    {
        [Inject]
        private readonly ILocalizationController _localizationController;

        private string StoreName
        {
            get
            {
                return "Google Play";
            }
        }

        protected override void Refresh(string languageCode)
        {
            var description = _localizationController.GetText("Store.ConnectionToStore");
            // For Arabic, the labels switch to right-to-left and the text goes through
            // ArabicFixer.Fix and ArabicReverseText. One character pattern is then rewritten to
            // "{0}," so string.Format can insert the store name, which is itself reversed. Other
            // languages reset right-to-left and format the text directly.
            if (languageCode == "ar")
            {
                _labels.ForEach(a => a.isRightToLeftText = true);
                var keyTxt = ArabicFixer.Fix(description, false, false).ArabicReverseText();
                _labels.ForEach(a => a.text = string.Format(keyTxt.Replace(",0{}", "{0},"), StoreName.ArabicReverseText())); 
            }
            else
            {
                _labels.ForEach( a => a.isRightToLeftText = false);
                _labels.ForEach(a => a.text = string.Format(description, StoreName));
            }
          
        }
    }
}
