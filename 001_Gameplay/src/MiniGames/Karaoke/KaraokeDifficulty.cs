/*
 * Read-only settings for one karaoke difficulty level, all set once in the constructor.
 */
namespace MiniGames.Karaoke
{
    public class KaraokeDifficulty : AbstractMiniGameDifficulty
    {
        /// <summary>
        /// The arguments are positional, so each dictionary row must follow this order: id, clicks,
        /// speed, minimum and maximum delay, trigger scale, trigger position, lines, happiness.
        /// </summary>
        public KaraokeDifficulty(MiniGameDifficultyId miniGameDifficultyId, int clicksCount, float speed, float minDelayTime, float maxDelayTime,
            float triggerScale, float triggerPos, int linesCount, int happiness) : base(miniGameDifficultyId)
        {
            ClicksCount = clicksCount;
            Speed = speed;
            MinDelayTime = minDelayTime;
            MaxDelayTime = maxDelayTime;
            TriggerScale = triggerScale;
            TriggerPos = triggerPos;
            LinesCount = linesCount;
            Happiness = happiness;
        }

        public int ClicksCount { get; }
        public float Speed { get; }
        public float MinDelayTime { get; }
        public float MaxDelayTime { get; }
        public float TriggerScale { get; }
        public float TriggerPos { get; }
        public int LinesCount { get; }
        public int Happiness { get; }
    }
}
