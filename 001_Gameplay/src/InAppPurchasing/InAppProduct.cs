/*
 * Every in-app product; InAppDictionary makes one product data per value and lower-cases the name
 * into its store id.
 */
namespace InAppPurchasing
{
    public enum InAppProduct
    {
        money_pack1,
        money_pack2,
        money_pack3,
        PremiumClothes1,
        PremiumClothes2,
        PremiumClothes3,
        PremiumTransport1,
        PremiumTransport2,
        PremiumTransport3,
        PremiumHouse1,
        PremiumHouse2,
        PremiumHouse3,
        PremiumPet1_2,
        PremiumPet1_3,
        PremiumPet1_4,
        Subscription
    }
}
