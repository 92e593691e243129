/// <summary>
/// Player activity kinds; Invalid is -1, so None is 0.
/// </summary>
public enum UserActivityType
{
    Invalid = -1,
    None,
    Politics,
    ShowBusiness,
    StartUp,
    Relations
}
