/*
 * Which message IInternetConnection shows when the connection check fails: none and DontShow show
 * nothing, the others show the text for that case.
 */
public enum LostInternetMessage
{
    none,
    Show,
    DontShow,
    ShowRestore,
    transition
}
