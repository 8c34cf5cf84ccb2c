using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Column whose value is edited by choosing it from ItemsSource; the choice is written through
/// SetEditValue and ends editing.
/// </summary>
public class DropDownListColumn<T, TValue> : GridColumn<T, TValue>
{
    [Parameter]
    public IEnumerable<TValue> ItemsSource { get; set; }

    public DropDownListColumn()
    {
        EditingTemplate = item => builder =>
        {
            builder.OpenComponent<DropDownList<TValue>>(0);
            builder.AddAttribute(1, "ItemsSource", ItemsSource);
            builder.AddAttribute(2, "SelectedItem", GetEditValue is null ? default : GetEditValue(item));
            builder.AddAttribute(3, "OnSelect", EventCallback.Factory.Create<TValue>(this, value =>
            {
                SetEditValue?.Invoke(item, value);
                Grid.EndEditing(false);
            }));
            builder.CloseComponent();
        };
    }
}
