/// <summary>
/// Mini game ids with lower-case names; LevelId holds the scene ids separately.
/// </summary>
public enum MiniGameId
{
    gym,
    karaoke,
    slots,
    roulette,
    exchange
}
