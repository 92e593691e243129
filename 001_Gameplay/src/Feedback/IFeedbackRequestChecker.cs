/*
 * Decides whether the player should be asked for feedback now.
 */
namespace Feedback
{
    public interface IFeedbackRequestChecker
    {
        bool CheckFeedbackRequest();
    }
}
