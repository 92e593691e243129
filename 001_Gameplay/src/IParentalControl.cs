/*
 * Parental gate: a question, a result event and a guarded transition.
 */
using System;

public interface IParentalControl
{
    event Action<bool> OnParentalControlResult;

    string Question { get; }

    void ControlTransition(Action transition, Action parentalControl);
}
