/*
 * Feedback check that never asks: CheckFeedbackRequest always returns false.
 */
using Feedback;

public class LifeSimFeedbackRequestChecker : IFeedbackRequestChecker
{
    public bool CheckFeedbackRequest()
    {
        return false;
    }
}
