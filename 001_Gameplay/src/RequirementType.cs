/*
 * What an activity action requires; the goods names equal their ShopGoodsType names.
 */
public enum RequirementType
{
    Clothes,
    Transport,
    House,
    Pet,
    Relations
}
