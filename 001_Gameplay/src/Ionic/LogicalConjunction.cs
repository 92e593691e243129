/*
 * Logical connectives NONE, AND, OR and XOR; NONE is 0, so it is the default.
 */
namespace Ionic
{
    internal enum LogicalConjunction
        {
            NONE,
            AND,
            OR,
            XOR
        }
}
