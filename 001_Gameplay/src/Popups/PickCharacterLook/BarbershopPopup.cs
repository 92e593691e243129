/*
 * Correction popup for a hairstyle change, priced at 5000, with the price placed into the
 * localized hairstyle price text.
 */
namespace Popups.PickCharacterLook
{
    public class BarbershopPopup : AbstractPersonCorrectionPopup
    {
        protected override int Price
        {
            get { return 5000; }
        }

        protected override string PriceLabelText
        {
            get
            {
                return string.Format(_LocalizationController.GetText("Popup.CharacterChangePrice.Hairstyle"),
                    Price.ToString());
            }
        }
    }
}
