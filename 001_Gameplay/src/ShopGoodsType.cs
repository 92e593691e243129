/// <summary>
/// Shop goods kinds; None is the default, others match RequirementType names.
/// </summary>
public enum ShopGoodsType
{
    None,
    Clothes,
    Transport,
    House,
    Pet
}
