/*
 * What a random event does to the current activity action: nothing, completes it or resets it.
 */
namespace Gameplay.RandomEvents
{
    public enum RandomEventActionType
    {
        None,
        Completing,
        Reseting
    }
}
