/*
 * Default and Never share the value 0, and Always is implicitly 2, as in Zip64Option.
 */
namespace Ionic.Zip
{
    public enum ZipOption
        {
            Default = 0,
            Never = 0,
            AsNecessary = 1,
            Always,
        }
}
