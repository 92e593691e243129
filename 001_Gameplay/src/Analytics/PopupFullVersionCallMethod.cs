/*
 * How the full-version popup was opened: by itself or by a full-version button.
 */
namespace Analytics
{
    public enum PopupFullVersionCallMethod
    {
        Auto,
        ByButton
    }
}
