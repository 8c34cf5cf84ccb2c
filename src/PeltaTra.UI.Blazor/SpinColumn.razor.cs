/*
 * Grid column whose cell values are nullable doubles.
 */
namespace PeltaTra.UI.Blazor;

public class SpinColumn<T> : GridColumn<T, double?>
{
}
