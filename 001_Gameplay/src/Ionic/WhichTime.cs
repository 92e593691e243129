/*
 * Names three file timestamps by their access, modify and change abbreviations.
 */
namespace Ionic
{
        internal enum WhichTime
        {
            atime,
            mtime,
            ctime,
        }
}
