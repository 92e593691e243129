/*
 * Internal block progress states; NeedMore is 0 and the others follow at 1 to 3.
 */
namespace Ionic.Zlib
{
    internal enum BlockState
    {
        NeedMore = 0,
        BlockDone,
        FinishStarted,
        FinishDone
    }
}
