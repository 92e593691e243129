/*
 * Runs success or failed after a connectivity check, optionally showing a lost-connection message.
 */
using System;

public interface IInternetConnection
{
    void CheckConnection(Action success, Action failed = null, LostInternetMessage message = LostInternetMessage.Show);
}
