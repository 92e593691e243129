/*
 * Gate that never asks anything: the question is empty, and ControlTransition runs the given
 * transition right away.
 */
using System;

public class WithoutParentalControl : IParentalControl
{
    public event Action<bool> OnParentalControlResult;

    public string Question
    {
        get
        {
            return string.Empty;
        }
    }

    public void ControlTransition (Action transition, Action parentalControl)
    {
        transition?.Invoke();
    }
}
