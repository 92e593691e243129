/*
 * Choices for handling an extraction target that already exists.
 */
namespace Ionic.Zip
{
    public enum ExtractExistingFileAction
    {
        Throw,
        OverwriteSilently,
        DoNotOverwrite,
        InvokeExtractProgressEvent,
    }
}
