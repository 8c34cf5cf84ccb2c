/*
 * Renders a product grid with a details line whose visibility is picked from a drop-down, and a
 * dialog for filling in a missing product description. The grid reads its rows from the injected
 * ProductsService, and its last column shows either the product's description or an Add button.
 * Add calls HandleAddDescription, which clears the draft, remembers the product and opens the
 * dialog. The dialog's TextBox binds to _description, and its buttons go to HandleSaveDescription,
 * which writes the draft into the remembered product only on Ok. The drop-down stores its choice
 * in _detailsVisibility and forces a rerender, so the grid's details layout receives the new
 * value.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Services;
using TypeInference = __Blazor.PeltaTra.UI.Blazor.Demo.Pages.NextGridDetailsPage.TypeInference;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    /// <summary>
    /// All page state sits in private fields that BuildRenderTree reads, so each handler only
    /// changes a field; callbacks created with this as receiver make the component rerender after
    /// they run.
    /// </summary>
    [Route("/NextGridDetails")]
    public class NextGridDetailsPage : ComponentBase
    {
        /// <summary>
        /// Starts as SelectedOnly, which is the value the drop-down shows selected on first render;
        /// it must be one of the entries in DetailsVisibilities for the list to mark it.
        /// </summary>
        private DetailsVisibility _detailsVisibility = DetailsVisibility.SelectedOnly;

        /// <summary>
        /// Draft text bound two-way to the dialog's TextBox; HandleAddDescription empties it so
        /// text typed for one product does not carry over to the next.
        /// </summary>
        private string _description;
        /// <summary>
        /// Set true only by HandleAddDescription and set back only through the dialog's
        /// IsOpenChanged callback.
        /// </summary>
        private bool _descriptionDialogOpen;
        /// <summary>
        /// Product whose description is being edited, or null when no edit is pending;
        /// HandleSaveDescription checks for null so a button click without a target changes
        /// nothing.
        /// </summary>
        private Product _descriptionProduct;

        private Product Product { get; set; } = new();

        /// <summary>
        /// Products reads this service on every access, so the grid shows the service's own list
        /// and a saved description changes the object inside that list directly.
        /// </summary>
        [Inject]
        private ProductsService ProductsService { get; set; }

        public Product SelectedProduct { get; set; }

        /// <summary>
        /// Fixes both the entries and their order in the drop-down.
        /// </summary>
        private List<DetailsVisibility> DetailsVisibilities = new()
        {
            DetailsVisibility.Visible,
            DetailsVisibility.SelectedOnly,
            DetailsVisibility.Hidden
        };

        public List<Product> Products => ProductsService.Products;

        /// <summary>
        /// Called from a row's Add button with that row's product; the three assignments take
        /// effect on the rerender that follows the click.
        /// </summary>
        private void HandleAddDescription(Product product)
        {
            _description = "";

            _descriptionDialogOpen = true;
            _descriptionProduct = product;
        }

        /// <summary>
        /// Cancel or any button other than Ok leaves the product untouched: typing "Red" and
        /// pressing Cancel keeps the Add button on that row. The product reference is cleared on
        /// every click so a later Ok cannot write into an earlier product.
        /// </summary>
        private void HandleSaveDescription(DialogButton button)
        {
            if (button == DialogButton.Ok && _descriptionProduct != null)
            {
                _descriptionProduct.Description = _description;
            }

            _descriptionProduct = null;
        }

        /// <summary>
        /// The integer passed first to each builder call is a sequence number tied to its place in
        /// this method; it stays the same across renders so the diff can match frames, and must not
        /// be computed from data. The layout is a heading, a flex row holding grid, splitter and
        /// details panel, then the dialog after that row.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Blazor.Demo.Components.Heading>(0);
            __builder.AddAttribute(1, "Title", "NextGrid");
            __builder.AddAttribute(2, "LinkTitle", "Reference");
            __builder.AddAttribute(3, "LinkUrl", "http://help.example/en-us/Topic/Library/Blazor/Components/NextGrid");
            __builder.CloseComponent();

            __builder.AddMarkupContent(4, "\r\n\r\n");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "style", "display: flex");
            // The grid is bound to Products, so rows appear and disappear with the service's list;
            // EmptyText is shown when that list has no items.
            __builder.OpenComponent<NextGrid<Product>>(7);
            __builder.AddAttribute(8, "ItemsSource", this.Products);
            __builder.AddAttribute(9, "EmptyText", "No products");
            __builder.AddAttribute(10, "GridLines", GridLines.Horizontal);
            __builder.AddAttribute(11, "SingleCellSelection", true);
            __builder.AddAttribute(12, "ActiveGridLayoutIndex", 0);
            __builder.AddAttribute(13, "style", "flex-shrink: 0; width: 400px");
            __builder.AddAttribute(14, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // Passes the current _detailsVisibility into the details layout, so each drop-down
                // change reaches the grid on the next render.
                TypeInference.CreateDetailsGridLayout_0<Product>(__builder2, 15, null, 16, 4, 17, _detailsVisibility);
                __builder2.AddMarkupContent(18, "\r\n\r\n        ");
                TypeInference.CreateTextColumn_1<Product>(__builder2, 19, null, 20, "Product", 21, "Name", 22, "100px");
                __builder2.AddMarkupContent(23, "\r\n        ");
                TypeInference.CreateTextColumn_2<Product>(__builder2, 24, null, 25, "Category", 26, "80px", 27, "Category", 28, true);
                __builder2.AddMarkupContent(29, "\r\n        ");
                // Cell template for Price: a product priced 12.5 shows as "12.5 USD".
                TypeInference.CreateSpinColumn_3<Product>(__builder2, 30, null, 31, "Price", 32, "80px", 33, true, 34, "Price", 35, (context) => (__builder3) =>
                {
                    __builder3.AddContent(36, context.Price);
                    __builder3.AddContent(37, " ");
                    __builder3.AddMarkupContent(38, "<span>USD</span>");
                });
                __builder2.AddMarkupContent(39, "\r\n        ");

                TypeInference.CreateSpinColumn_4<Product>(__builder2, 40, null, 41, "Quantity", 42, "Quantity", 43, "60px");

                __builder2.AddMarkupContent(44, "\r\n        ");
                // Chooses per row between showing the description and offering Add;
                // string.IsNullOrEmpty means saving an empty draft with Ok still leaves the Add
                // button on that row.
                TypeInference.CreateTextColumn_5<Product>(__builder2, 45, null, 46, false, 47, (context) => __builder3 =>
                {
                    __builder3.OpenElement(48, "div");
                    __builder3.AddAttribute(49, "style", "display: flex; align-items: center; gap: 4px; padding: 4px");

                    if (!string.IsNullOrEmpty(context.Description))
                    {
                        __builder3.AddMarkupContent(50, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\"><path d=\"M21 5.75C21 4.23122 19.7688 3 18.25 3H5.75C4.23122 3 3 4.23122 3 5.75V18.25C3 19.7688 4.23122 21 5.75 21H8.05001C8.01722 20.8384 8 20.6712 8 20.5C8 20.1444 8.07422 19.8062 8.20802 19.5H5.75C5.05964 19.5 4.5 18.9404 4.5 18.25V5.75C4.5 5.05964 5.05964 4.5 5.75 4.5H18.25C18.9404 4.5 19.5 5.05964 19.5 5.75V18.208C19.8062 18.0742 20.1444 18 20.5 18C20.6712 18 20.8384 18.0172 21 18.05V5.75ZM6.75 11.5H14.25C14.6642 11.5 15 11.8358 15 12.25C15 12.6297 14.7178 12.9435 14.3518 12.9932L14.25 13H6.75C6.33579 13 6 12.6642 6 12.25C6 11.8703 6.28215 11.5565 6.64823 11.5068L6.75 11.5ZM17.25 15.5H6.75L6.64823 15.5068C6.28215 15.5565 6 15.8703 6 16.25C6 16.6642 6.33579 17 6.75 17H17.25L17.3518 16.9932C17.7178 16.9435 18 16.6297 18 16.25C18 15.8358 17.6642 15.5 17.25 15.5ZM6.75 7.5H17.25C17.6642 7.5 18 7.83579 18 8.25C18 8.6297 17.7178 8.94349 17.3518 8.99315L17.25 9H6.75C6.33579 9 6 8.66421 6 8.25C6 7.8703 6.28215 7.55651 6.64823 7.50685L6.75 7.5ZM12 20.5C12 21.3284 11.3284 22 10.5 22C9.67157 22 9 21.3284 9 20.5C9 19.6716 9.67157 19 10.5 19C11.3284 19 12 19.6716 12 20.5ZM15.5 22C16.3284 22 17 21.3284 17 20.5C17 19.6716 16.3284 19 15.5 19C14.6716 19 14 19.6716 14 20.5C14 21.3284 14.6716 22 15.5 22ZM20.5 22C21.3284 22 22 21.3284 22 20.5C22 19.6716 21.3284 19 20.5 19C19.6716 19 19 19.6716 19 20.5C19 21.3284 19.6716 22 20.5 22Z\" fill=\"#212121\"></path></svg>");
                        __builder3.AddContent(51, context.Description);

                    }
                    else
                    {
                        __builder3.OpenElement(52, "section");
                        __builder3.AddMarkupContent(53, "<p>(Description is not set)</p>\r\n                            ");
                        __builder3.OpenElement(54, "p");
                        __builder3.OpenComponent<ToolButton>(55);
                        // The lambda captures this row's context, so each button passes its own
                        // product to HandleAddDescription.
                        __builder3.AddAttribute(56, "OnClick", EventCallback.Factory.Create(this, () => HandleAddDescription(context)));
                        __builder3.AddAttribute(57, "ChildContent", (RenderFragment)((__builder4) =>
                        {
                            __builder4.AddMarkupContent(58, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 32 32\"><path d=\"M15 10C15 9.44771 15.4477 9 16 9C16.5523 9 17 9.44772 17 10V15H22C22.5523 15 23 15.4477 23 16C23 16.5523 22.5523 17 22 17H17V22C17 22.5523 16.5523 23 16 23C15.4477 23 15 22.5523 15 22V17H10C9.44771 17 9 16.5523 9 16C9 15.4477 9.44772 15 10 15H15V10ZM30 16C30 23.732 23.732 30 16 30C8.26801 30 2 23.732 2 16C2 8.26801 8.26801 2 16 2C23.732 2 30 8.26801 30 16ZM28 16C28 9.37258 22.6274 4 16 4C9.37258 4 4 9.37258 4 16C4 22.6274 9.37258 28 16 28C22.6274 28 28 22.6274 28 16Z\" fill=\"#212121\"></path></svg>\r\n                                    Add\r\n                                ");
                        }));
                        __builder3.CloseComponent();
                        __builder3.CloseElement(); 
                        // Closes the paragraph, then the section, leaving both branches at the
                        // same nesting depth.
                        __builder3.CloseElement(); 
                    }

                    // Closes the flex div opened at the top of the cell, which is shared by both
                    // branches.
                    __builder3.CloseElement(); 
                });
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(59, "\r\n\r\n    ");
            __builder.OpenComponent<Splitter>(60);
            __builder.AddAttribute(61, "Orientation", Orientation.Vertical);
            __builder.AddAttribute(62, "Size", "4px");
            __builder.CloseComponent();
            __builder.AddMarkupContent(63, "\r\n    \r\n    ");
            __builder.OpenComponent<IconPanel>(64);
            __builder.AddAttribute(65, "Header", "Details");
            __builder.AddAttribute(66, "style", "width: 320px; padding: 0 8px");
            __builder.AddAttribute(67, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(68, "<p>One column from the grid can be chosen as a details column.</p>\r\n        ");
                __builder2.OpenElement(69, "p");
                __builder2.AddMarkupContent(70, "Details line:<br>\r\n            ");
                __builder2.OpenComponent<DropDownList<DetailsVisibility>>(71);
                __builder2.AddAttribute(72, "ItemsSource", DetailsVisibilities);
                // OnSelect only forces a rerender; the chosen value itself is stored by
                // SelectedItemChanged below.
                __builder2.AddAttribute(73, "OnSelect", EventCallback.Factory.Create<DetailsVisibility>(this, () => StateHasChanged()));
                __builder2.AddAttribute(74, "SelectedItem", _detailsVisibility);
                __builder2.AddAttribute(75, "SelectedItemChanged", EventCallback.Factory.Create<DetailsVisibility>(this, __value => _detailsVisibility = __value));
                // Each entry shows an icon next to the enum value's name taken from context.Value.
                __builder2.AddAttribute(76, "ItemTemplate", (RenderFragment<StateContext<DetailsVisibility>>)((context) => (__builder3) =>
                {
                    __builder3.OpenElement(77, "div");
                    __builder3.AddAttribute(78, "style", "display: flex; gap: 8px; align-items: center");
                    __builder3.AddMarkupContent(79, "<img src=\"images/enumitem.svg\" height=\"16\"> ");
                    __builder3.AddContent(80, context.Value);
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            // Closes the flex row, so the dialog below sits outside it.
            __builder.CloseElement();
            __builder.AddMarkupContent(81, "\r\n\r\n");
            __builder.OpenComponent<Dialog>(82);
            __builder.AddAttribute(83, "Title", "Description");
            __builder.AddAttribute(84, "Buttons", DialogButton.Ok | DialogButton.Cancel);
            __builder.AddAttribute(85, "PrimaryButton", DialogButton.Ok);
            __builder.AddAttribute(86, "DialogSize", DialogSize.Small);
            // Every dialog button goes to HandleSaveDescription, which decides from the button
            // whether to save.
            __builder.AddAttribute(87, "OnButtonClick", EventCallback.Factory.Create<DialogButton>(this, HandleSaveDescription));
            __builder.AddAttribute(88, "IsOpen", _descriptionDialogOpen);
            // The only place _descriptionDialogOpen becomes false again; without it the flag would
            // stay true after the dialog reports closing.
            __builder.AddAttribute(89, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, __value => _descriptionDialogOpen = __value));
            __builder.AddAttribute(90, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(91, "\r\n    Description<br>\r\n    ");
                __builder2.OpenComponent<TextBox>(92);
                __builder2.AddAttribute(93, "Multiline", true);
                // Shows the draft and writes each change back to _description, which
                // HandleSaveDescription later copies on Ok.
                __builder2.AddAttribute(94, "Value", _description);
                __builder2.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => _description = __value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
