/*
 * Error-handling choices: throw, skip, retry, or raise an error event.
 */
namespace Ionic.Zip
{
    public enum ZipErrorAction
        {
            Throw,
            Skip,
            Retry,
            InvokeErrorEvent
        }
}
