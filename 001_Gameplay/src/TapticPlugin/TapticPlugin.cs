/*
 * Three haptic impact strengths and three notification feedback outcomes.
 */
namespace TapticPlugin
{
    public enum ImpactFeedback
    {
        Light,
        Medium,
        Heavy,
    }

    public enum NotificationFeedback
    {
        Success,
        Warning,
        Error,
    }
}
