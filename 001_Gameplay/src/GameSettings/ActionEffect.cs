/*
 * One effect of an action: the currency it touches and the integer amount it changes by, with no
 * sign or range enforced.
 */
using Newtonsoft.Json;

namespace GameSettings
{
    public class ActionEffect
    {
        public ActionEffect(CurrencyType currencyType, int changingValue)
        {
            CurrencyType = currencyType;
            ChangingValue = changingValue;
        }

        [JsonProperty]
        public CurrencyType CurrencyType { get; private set; }

        [JsonProperty]
        public int ChangingValue { get; private set; }
    }
}
