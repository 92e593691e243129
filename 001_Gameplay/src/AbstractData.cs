/*
 * Holds an id and description pair that Json.NET reads and writes through the private fields,
 * while the public read-only properties are excluded from serialization.
 */
using Newtonsoft.Json;
using System;

/// <summary>
/// Конфигурация для записи конфигураций локконфига.
/// </summary>
[Serializable]
public class AbstractData
{
    [JsonProperty]
    private int _id;
    [JsonProperty]
    private string _description = string.Empty;

    public AbstractData(int id, string description)
    {
        _id = id;
        _description = description;
    }

    [JsonIgnore]
    public int Id => _id;
    [JsonIgnore]
    public string Description => _description;
}
