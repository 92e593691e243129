/// <summary>
/// Currency kinds with lower-case names, plus None as the last value.
/// </summary>
public enum CurrencyType
{
    money,
    energy,
    happiness,
    health,
    None
}
