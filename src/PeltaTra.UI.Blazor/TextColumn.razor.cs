/*
 * A grid column whose cell values are edited as strings, adding nothing to GridColumn.
 */
namespace PeltaTra.UI.Blazor;

public class TextColumn<T> : GridColumn<T, string>
{
}
