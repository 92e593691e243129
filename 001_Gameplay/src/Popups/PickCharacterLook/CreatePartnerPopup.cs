namespace Popups.PickCharacterLook
{
    /// <summary>
    /// Person editor using AbstractPersonEditorPopup's page flow unchanged.
    /// </summary>
    public class CreatePartnerPopup : AbstractPersonEditorPopup
    {
    }
}
