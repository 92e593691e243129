/*
 * How a popup covers the screen: Dimm darkens what lies behind it, Simple does not.
 */
public enum PopupType
{
    Simple,
    Dimm
}
