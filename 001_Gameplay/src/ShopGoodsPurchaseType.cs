/*
 * How a shop good is bought: for game money (ingame) or through the store (inapp).
 */
public enum ShopGoodsPurchaseType
{
    ingame,
    inapp
}
