/*
 * Random event kinds: StartGame at the start of a game, the others after an action of the
 * UserActionType of the same name.
 */
namespace Gameplay.RandomEvents
{
    public enum RandomEventType
    {
        StartGame,
        FastWork,
        Happiness,
        Energy,
        Politics,
        ShowBusiness,
        StartUp,
        Relations
    }
}
