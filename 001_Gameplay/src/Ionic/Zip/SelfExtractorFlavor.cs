/*
 * Two application kinds, console and Windows Forms, offered as flavors.
 */
namespace Ionic.Zip
{
    public enum SelfExtractorFlavor
    {
        ConsoleApplication,
        WinFormsApplication,
    }
}
