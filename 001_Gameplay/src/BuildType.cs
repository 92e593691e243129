/// <summary>
/// Build kinds; IContentService reports the current one through its BuildType property.
/// </summary>
public enum BuildType
{
    Freemium,
    Premium,
    AdsOnly
}
