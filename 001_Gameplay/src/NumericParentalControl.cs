/*
 * Numeric parental gate. It holds a target sequence of three digits and the digits the user has
 * picked so far. PickNumber collects picks and, after the third, compares them in order, then
 * broadcasts the outcome through OnParentalControlResult. A failure draws a new target and clears
 * the picks, so the Question text changes as well.
 */
using System;
using System.Collections.Generic;
using Common.ContentService;
using Zenject;

public class NumericParentalControl : IParentalControl
{
	[Inject]
	private readonly Localization.ILocalizationController _localizationController = null;
	[Inject]
	private readonly IContentService _contentService = null;

	public event Action<bool> OnParentalControlResult = (result) => { };

	private List<int> _originalSequence = new List<int>();
	private List<int> _userSequence = new List<int>();

	public Action Transition { get; private set; }

    public string Question
    {
        get 
        {
            // Each digit becomes text through a key of the form Popup.ParentalControl.<digit>; for
            // example, the sequence 4, 0, 7 reads the texts for keys ending in 4, 0 and 7, joined
            // by commas. Indices 0 to 2 are read, so the target list must hold three items.
            return $"{_localizationController.GetText($"Popup.ParentalControl.{_originalSequence[0]}")}, {_localizationController.GetText($"Popup.ParentalControl.{_originalSequence[1]}")}, {_localizationController.GetText($"Popup.ParentalControl.{_originalSequence[2]}")}";
        }
    }

	private List<int> GetNewSequence()
	{
		// Values are drawn from this list of 0 to 9 via RemoveRandomItem.
		List<int> numbers = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		return new List<int>()
		{
			numbers.RemoveRandomItem(),
			numbers.RemoveRandomItem(),
			numbers.RemoveRandomItem()
		};
	}
	public void ControlTransition (Action transition, Action parentalControl)
	{
		Transition = transition;
		_originalSequence = GetNewSequence();
		_userSequence.Clear();
		parentalControl?.Invoke();
	}

	public void PickNumber(int number)
	{
		_userSequence.Add(number);
		// No pick is judged until three have been collected.
		if (_userSequence.Count < 3)
			return;

		if (Compare())
		{
			OnParentalControlResult(true);
		}
		else
		{
			_originalSequence = GetNewSequence();
			_userSequence.Clear();
			OnParentalControlResult(false);
		}
	}

	private bool Compare()
	{
		for (int i = 0; i < _originalSequence.Count; i++)
		{
			// Compares position by position, so the right digits in a different order fail.
			if (_originalSequence[i] != _userSequence[i])
				return false;
		}
		return true;
	}
}
