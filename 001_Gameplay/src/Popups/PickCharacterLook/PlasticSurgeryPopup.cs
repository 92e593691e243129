/*
 * Correction popup for a gender change, priced at 25000, with the price placed into the localized
 * gender price text.
 */
namespace Popups.PickCharacterLook
{
    public class PlasticSurgeryPopup : AbstractPersonCorrectionPopup
    {
        protected override int Price
        {
            get { return 25000; }
        }

        protected override string PriceLabelText
        {
            get
            {
                return string.Format(_LocalizationController.GetText("Popup.CharacterChangePrice.Gender"),
                    Price.ToString());
            }
        }
    }
}
