/*
 * Shows a product grid that starts flat and switches to rows grouped by category when the button
 * is pressed. OnInitialized puts the service's products into Items; HandleGroupBy later swaps in a
 * grouping of the same products and sets IsGrouped. BuildRenderTree passes both values to the grid
 * on every render, so they always reach it together. The grid's columns are declared in a nested
 * render fragment that runs with its own builder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PeltaTra.UI.Blazor.Demo.Components;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    [Route("/DataGridGrouping")]
    public class DataGridGroupingPage : ComponentBase
    {
        [Inject]
        private ProductsService ProductsService { get; set; }

        private List<int> GroupedColumns { get; set; }

        /// <summary>
        /// Typed as non-generic IEnumerable so it can hold either the flat product sequence or the
        /// groupings produced by GroupBy.
        /// </summary>
        private IEnumerable Items;

        /// <summary>
        /// Tells the grid that Items holds groupings.
        /// </summary>
        private bool IsGrouped;

        protected override void OnInitialized()
        {
            base.OnInitialized();

            Items = ProductsService.Products;
        }

        private void HandleGroupBy()
        {
            // GroupBy is deferred, so the grouping is computed again each time the grid enumerates
            // Items. Each group's key is a Category value, and its elements are the products that
            // share it.
            Items = ProductsService.Products.GroupBy(product => product.Category);
            // Set together with Items. Nothing here sets it back to false, so later clicks regroup
            // the same way and the flat view does not return.
            IsGrouped = true;

            // Queues a re-render so the grid receives the new Items and IsGrouped values.
            StateHasChanged();
        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diffing can match the same frames
        /// between renders. Those inside a nested fragment belong to that fragment's own builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Title", "NextGrid Grouping");
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\r\n\r\n");
            builder.AddMarkupContent(3, "<p>The grid can show cells in groups.</p>\r\n\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "margin-bottom: 20px");
            builder.OpenComponent<Button>(6);
            builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create(this, HandleGroupBy));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content => content.AddContent(9, "Group by Category")));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n\r\n");

            builder.OpenComponent<NextGrid<Product>>(11);
            builder.AddAttribute(12, "ItemsSource", Items);
            builder.AddAttribute(13, "HideSelectedCell", true);
            builder.AddAttribute(14, "GroupedColumns", GroupedColumns);
            builder.AddAttribute(15, "IsGrouped", IsGrouped);
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(columns =>
            {
                columns.OpenComponent<TextColumn<Product>>(17);
                columns.AddAttribute(18, "HeaderText", "Name");
                columns.AddAttribute(19, "Size", "120px");
                columns.AddAttribute(20, "Visible", true);
                columns.AddAttribute(21, "DataField", "Name");
                // Only the Name column gets a cell template. Each row's Product arrives as
                // context, and its Name is shown in a TextBox.
                columns.AddAttribute(22, "CellTemplate", (RenderFragment<Product>)(context => cell =>
                {
                    cell.OpenComponent<TextBox>(23);
                    cell.AddAttribute(24, "Value", context.Name);
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(25, "\r\n    ");

                columns.OpenComponent<TextColumn<Product>>(26);
                columns.AddAttribute(27, "HeaderText", "Category");
                columns.AddAttribute(28, "Size", "80px");
                columns.AddAttribute(29, "DataField", "Category");
                columns.CloseComponent();
                columns.AddMarkupContent(30, "\r\n    ");

                columns.OpenComponent<SpinColumn<Product>>(31);
                columns.AddAttribute(32, "HeaderText", "Price");
                columns.AddAttribute(33, "Size", "80px");
                columns.AddAttribute(34, "DataField", "Price");
                columns.AddAttribute(35, "HorizontalAlignment", HorizontalAlignment.Right);
                columns.CloseComponent();

                columns.OpenComponent<DetailsGridLayout<Product>>(36);
                columns.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
