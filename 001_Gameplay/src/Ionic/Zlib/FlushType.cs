/*
 * Flush kinds; None is 0 and Partial through Finish are implicitly 1 to 4.
 */
namespace Ionic.Zlib
{
    public enum FlushType
    {
        None = 0,
        Partial,
        Sync,
        Full,
        Finish,
    }
}
