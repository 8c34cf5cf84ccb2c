namespace PeltaTra.UI.Blazor;

/// <summary>
/// Shows the DataField value, a number from 0 to 5, as stars.
/// </summary>
public class RatingColumn<T> : GridColumn<T, int>
{
    public RatingColumn()
    {
        CellTemplate = item => builder =>
        {
            int rating = Math.Clamp(Convert.ToInt32(DataField is null ? 0 : item.GetPropValue(DataField)), 0, 5);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "Rating");
            builder.AddContent(2, new string('★', rating) + new string('☆', 5 - rating));
            builder.CloseElement();
        };
    }
}
