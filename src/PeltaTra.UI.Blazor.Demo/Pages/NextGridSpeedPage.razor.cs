/*
 * Shows a five-column grid and a button that appends 1000 rows to the grid's list on each click.
 * The click handler grows Data in place and requests a render. Each render then passes that same
 * list to the grid as ItemsSource. Each text column pairs a header with one Model property name.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/NextGridSpeed")]  
public class NextGridSpeedPage : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "p");
        __builder.AddAttribute(1, "style", "margin: 1em 0");
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.Button>(2);
        // Creating the callback with this as receiver ties the click to this component, so
        // HandleAddClick runs as the button's handler.
        __builder.AddAttribute(3, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, HandleAddClick)));
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.AddContent(5, "Add 1000");
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(6, "\r\n\r\n\r\n");
        __builder.OpenComponent<NextGrid<Model>>(7);
        __builder.AddAttribute(8, "ItemsSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.IEnumerable>(Data));
        // The layout index is fixed at 0 and no change callback is bound, so this page never
        // changes it.
        __builder.AddAttribute(9, "ActiveGridLayoutIndex", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(0));
        __builder.AddAttribute(10, "style", "height: 250px");
        __builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateDetailsGridLayout_0<Model>(__builder2, 12, null);
            __builder2.AddMarkupContent(13, "\r\n    ");
            // In each call the last string matches a Model property name, so Property1 to
            // Property5 pair with Column 0 to Column 4. Renaming a Model property needs the
            // matching string here changed too.
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateTextColumn_1<Model>(__builder2, 14, null, 15, "Column 0", 16, "Property1");
            __builder2.AddMarkupContent(17, "\r\n    ");
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateTextColumn_2<Model>(__builder2, 18, null, 19, "Column 1", 20, "Property2");
            __builder2.AddMarkupContent(21, "\r\n    ");
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateTextColumn_3<Model>(__builder2, 22, null, 23, "Column 2", 24, "Property3");
            __builder2.AddMarkupContent(25, "\r\n    ");
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateTextColumn_4<Model>(__builder2, 26, null, 27, "Column 3", 28, "Property4");
            __builder2.AddMarkupContent(29, "\r\n    ");
            global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridSpeedPage.TypeInference.CreateTextColumn_5<Model>(__builder2, 30, null, 31, "Column 4", 32, "Property5");
        }
        ));
        __builder.CloseComponent();
    }
    /// <summary>
    /// Data starts empty, so the grid first renders with no rows. The list is only ever appended
    /// to.
    /// </summary>
    private List<Model> Data { get; set; } = new List<Model>();

    private void HandleAddClick()
    {
        // The counter restarts at 0 on every click. A second click therefore adds rows labelled
        // "Cell 0, 0" through "Cell 4, 999" again, giving 2000 rows with each label appearing
        // twice.
        for (int i = 0; i < 1000; i++)
        {
            Data.Add(new Model()
            { 
                Property1 = $"Cell 0, {i}",
                Property2 = $"Cell 1, {i}",
                Property3 = $"Cell 2, {i}",
                Property4 = $"Cell 3, {i}",
                Property5 = $"Cell 4, {i}",
            });
        }
        // Asks Blazor to run BuildRenderTree again, which hands the lengthened list to the grid.
        StateHasChanged();
    }

    /// <summary>
    /// Row type for the grid: five strings, one per column.
    /// </summary>
    private class Model
    {
        public string Property1 { get; set; }
        public string Property2 { get; set; }
        public string Property3 { get; set; }
        public string Property4 { get; set; }
        public string Property5 { get; set; }
    }
}
