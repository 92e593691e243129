/// <summary>
/// Shows a MobileSystemDialog; InternetConnection uses it for its lost-connection alert.
/// </summary>
public interface ISystemDialogService
{
    void Show(MobileSystemDialog dialog);
}
