/*
 * Kind of the actions on an action page; each name is also the RandomEventType its clicks trigger
 * (the health page's actions are Energy).
 */
public enum UserActionType
{
    FastWork,
    Happiness,
    Energy,
    Politics,
    ShowBusiness,
    StartUp,
    Relations
}
