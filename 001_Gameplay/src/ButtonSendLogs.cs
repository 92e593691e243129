/*
 * Button that asks the shared LogManager to upload logs to the server when pressed.
 */
using LogSystem;

public class ButtonSendLogs : AbstractButton
{
    protected override void ButtonAction()
    {
        LogManager.Instance.UploadToServer();
    }
}
