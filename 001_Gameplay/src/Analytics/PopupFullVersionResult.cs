/*
 * How the full-version popup was closed: closed without buying, or after the purchase.
 */
namespace Analytics
{
    public enum PopupFullVersionResult
    {
        Closed,
        Purchased
    }
}
