using System.ComponentModel;
using Newtonsoft.Json;

namespace ValtaRa.Configuration;

/// <summary>
/// Class containing properties from DashboardSettings from appsettings.json
/// </summary>
[JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
public class DashboardSettings
{
    /// <summary>
    /// Source appsettings value
    /// </summary>
    [DefaultValue("https://dashboard.example/")]
    public string Source { get; set; } = "https://dashboard.example/";

    /// <summary>
    /// Id appsettings value
    /// </summary>
    [DefaultValue("")]
    public string Id { get; set; } = string.Empty;
}
