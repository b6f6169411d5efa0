using System;
using Newtonsoft.Json;

/// <summary>
/// Base of the content read from files: it has an id.
/// </summary>
[Serializable]
public abstract class ContentBase
{
    [JsonProperty("Id", DefaultValueHandling = DefaultValueHandling.Ignore)]
    public int Id;
}
