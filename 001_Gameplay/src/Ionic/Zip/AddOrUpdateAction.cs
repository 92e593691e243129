/*
 * Chooses between adding only (0) and adding or updating (1).
 */
namespace Ionic.Zip
{
    internal enum AddOrUpdateAction
    {
        AddOnly = 0,
        AddOrUpdate = 1
    }
}
