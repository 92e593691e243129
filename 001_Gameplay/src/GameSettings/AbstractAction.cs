/*
 * Base action type holding only a string Id, set by the constructor or by Json.NET.
 */
using Newtonsoft.Json;

namespace GameSettings
{
    public abstract class AbstractAction
    {
        public AbstractAction(string id)
        {
            Id = id;
        }

        [JsonProperty]
        public string Id { get; private set; }
    }
}
