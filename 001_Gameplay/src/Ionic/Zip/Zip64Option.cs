/*
 * Default and Never are both 0, so they compare equal, and Always is implicitly 2.
 */
namespace Ionic.Zip
{
    public enum Zip64Option
    {
        Default = 0,
        Never = 0,
        AsNecessary = 1,
        Always,
        }
}
