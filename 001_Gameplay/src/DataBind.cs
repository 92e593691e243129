using Newtonsoft.Json;
using System;

/// <summary>
/// Конфигурация для записи конфигураций локконфига.
/// </summary>
[Serializable]
public class DataBind
{
    [JsonProperty("Id")]
    private int _id;

    [JsonProperty("Description")]
    private string _description;

    [JsonIgnore]
    public int Id => _id;
    [JsonIgnore]
    public string Description => _description;
}
