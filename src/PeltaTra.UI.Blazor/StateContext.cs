namespace PeltaTra.UI.Blazor;

/// <summary>
/// Item template context of DropDownList: the item and whether it is hovered or selected.
/// </summary>
public record StateContext<T>(T Value, bool IsHovered, bool IsSelected);
