namespace PeltaTra.UI.Blazor;

public static class Extensions
{
    /// <summary>
    /// The CSS class of an enum value is its type name followed by its name, for example
    /// "DialogSizeSmall", so values of different enums never share a class.
    /// </summary>
    public static string ToCssClass(this Enum value) => value.GetType().Name + value;

    public static bool IsToday(this DateOnly date) => date == DateOnly.FromDateTime(DateTime.Today);

    /// <summary>
    /// Reads a public property by name; null when the item is null or has no such property.
    /// </summary>
    public static object GetPropValue(this object item, string propertyName)
        => item?.GetType().GetProperty(propertyName)?.GetValue(item);
}
