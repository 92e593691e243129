/*
 * Scene ids; each name equals its scene's name (LevelChanger parses the active scene name).
 */
public enum LevelId
{
    Logo,
    Gameplay,
    Gym,
    Karaoke,
    Roulette,
    Slots,
    Exchange
}
