/*
 * Immutable configuration records for random events, read from JSON with Newtonsoft.Json. Each
 * type takes its values through a constructor, wraps incoming lists in a ReadOnlyCollection, and
 * marks private setters with JsonProperty so the serializer can fill them. RandomEventsSettings
 * holds RandomEvent entries. Each RandomEvent holds RandomEventCurrencyChangeValue entries that
 * give a currency and its min and max values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

using Gameplay.RandomEvents;

namespace GameSettings
{
	public class RandomEvent
	{
		/// <summary>
		/// Json.NET can build this through its only public constructor by matching parameter names
		/// to JSON keys.
		/// </summary>
		public RandomEvent(string globalId, RandomEventType type, string id, string variantId, RandomEventActionType actionType, List<RandomEventCurrencyChangeValue> currencyChangeValues)
		{
			GlobalId = globalId;
			Type = type;
			Id = id;
			VariantId = variantId;
			ActionType = actionType;
			// ReadOnlyCollection wraps the given list rather than copying it, so later changes to
			// that list show through. A null list throws here.
			CurrencyChangeValues = new ReadOnlyCollection<RandomEventCurrencyChangeValue>(currencyChangeValues);
		}

		[JsonProperty]
		public string GlobalId { get; private set; }
		[JsonProperty]
		public RandomEventType Type { get; private set; }
		[JsonProperty]
		public string Id { get; private set; }
		[JsonProperty]
		public string VariantId { get; private set; }
		[JsonProperty]
		public RandomEventActionType ActionType { get; private set; }
		[JsonProperty]
		public ReadOnlyCollection<RandomEventCurrencyChangeValue> CurrencyChangeValues { get; private set; }
	}

	/// <summary>
	/// No check relates MinValue to MaxValue; both are stored as given.
	/// </summary>
	public class RandomEventCurrencyChangeValue
	{
		public RandomEventCurrencyChangeValue(CurrencyType currencyType, int minValue, int maxValue)
		{
			CurrencyType = currencyType;
			MinValue = minValue;
			MaxValue = maxValue;
		}

		[JsonProperty]
		public CurrencyType CurrencyType { get; private set; }
		[JsonProperty]
		public int MinValue { get; private set; }
		[JsonProperty]
		public int MaxValue { get; private set; }
	}

	public class RandomEventsSettings
	{
		public RandomEventsSettings(List<RandomEvent> randomEvents)
		{
			// Same wrapping as RandomEvent: the list is not copied, and null throws.
			RandomEvents = new ReadOnlyCollection<RandomEvent>(randomEvents);
		}

		[JsonProperty]
		public ReadOnlyCollection<RandomEvent> RandomEvents { get; private set; }
	}
}
