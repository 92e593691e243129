/// <summary>
/// Ids and addresses of the outside services. The store key and the ad network key belong to the
/// publisher's accounts and are not part of the code.
/// </summary>
public static class ServicesIds
{
    public const string GooglePlayRSAToken = "";

    public const string AppodealApiKey = "";

    public const string PublucherURL = "https://play.google.com/store/apps";
}
