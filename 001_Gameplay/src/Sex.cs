/// <summary>
/// Character sex; Unknown comes first, so it is the default.
/// </summary>
public enum Sex
{
    Unknown,
    Male,
    Female
}
