/*
 * What the key of a stop / volume request names: one sound's key or every sound with that tag.
 */
public enum SoundKeyType
{
    key,
    tag
}
