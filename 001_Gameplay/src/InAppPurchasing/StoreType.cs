/*
 * Store kinds an IStore reports through its StoreType property.
 */
namespace InAppPurchasing
{
    public enum StoreType
    {
        AppStore,
        GooglePlay,
        Amazon
    }
}
