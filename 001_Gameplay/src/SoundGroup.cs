/// <summary>
/// Sound groups: effects, music and voice; Sfx is the default.
/// </summary>
public enum SoundGroup
{
    Sfx,
    Music,
    Voice
}
