/*
 * Stores saved counters for four mini games. Each creator replaces the exchange or casino counter
 * with a new one that starts at 10 with default times. The gym and karaoke counters have no
 * creator here, so only deserialization fills them.
 */
using Newtonsoft.Json;

namespace UserData.Saves
{
    public class MiniGamesValues
    {
        [JsonProperty] public MiniGamesCounter GymCounter { get; private set; }
        [JsonProperty] public MiniGamesCounter KaraokeCounter { get; private set; }
        [JsonProperty] public MiniGamesCounter ExchangeCounter { get; private set; }
        [JsonProperty] public MiniGamesCounter CasinoCounter { get; private set; }

        public void CreateExchangeCounter()
        {
            ExchangeCounter = new MiniGamesCounter(10);
        }

        public void CreateCasinoCounter()
        {
            CasinoCounter = new MiniGamesCounter(10);
        }
    }
}
