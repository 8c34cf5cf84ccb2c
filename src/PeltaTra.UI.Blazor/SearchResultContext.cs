namespace PeltaTra.UI.Blazor;

/// <summary>
/// Result template context of SearchBox: the result's text and the item it stands for.
/// </summary>
public record SearchResultContext<T>(string Result, T Value);
