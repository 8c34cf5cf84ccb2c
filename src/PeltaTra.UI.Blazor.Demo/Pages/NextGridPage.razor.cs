/*
 * Renders a demo page for the NextGrid component from a hand-built render tree: a toolbar, a grid
 * of Product rows with editable and templated columns, a properties panel of toggles, and three
 * dialogs for adding, deleting and searching products. Every row comes from the list held by the
 * injected ProductsService, and the add and delete handlers change that list itself. The toggles,
 * dialogs and grid selection share state through private fields. BuildRenderTree reads these
 * fields on each render and callbacks write them back, so a click sets a field and the next render
 * passes the new value down. Deleting takes two steps: a row's Delete button records the product
 * and opens the confirmation, and only its Yes removes the product.
 */
using PeltaTra.UI;
using PeltaTra.UI.Blazor;
using PeltaTra.UI.Blazor.Demo.Components;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    /// <summary>
    /// Served at /NextGrid; all of the page's output comes from the BuildRenderTree override below.
    /// </summary>
    [Route("/NextGrid")]
    public class NextGridPage : ComponentBase
    {
        #region fields
        /// <summary>
        /// Read through the GridLines property and bound two-way to the Grid lines toggle; starts
        /// on, so lines show on first render.
        /// </summary>
        bool _gridLinesVisible = true;
        /// <summary>
        /// Passed to the grid's SingleCellSelection and bound two-way to its toggle; starts on.
        /// </summary>
        bool _singleCellSelection = true;
        /// <summary>
        /// Row chosen by its Delete button; the Confirmation dialog shows its name and
        /// HandleDeleteProduct removes it on Yes.
        /// </summary>
        Product? _deletionProduct;
        /// <summary>
        /// Product picked in the Search dialog's SearchBox, written back through SelectedChanged.
        /// </summary>
        Product? _foundProduct;
        /// <summary>
        /// Each of these three flags feeds one Dialog's IsOpen and is written back by its
        /// IsOpenChanged, so a dialog closed by its own buttons stays closed on the next render.
        /// </summary>
        bool _addDialogOpen;
        bool _searchDialogOpen;
        bool _confirmDialogOpen;
        /// <summary>
        /// Passed to the grid's ShowFooters; while false the Name column's Total footer is not
        /// requested.
        /// </summary>
        bool _showFooter;

        #endregion

        /// <summary>
        /// Holds the grid's current selection through the SelectedItem and SelectedItemChanged
        /// pair, and is the row HandleProductChangeClick renames.
        /// </summary>
        public Product? SelectedProduct { get; set; }

        /// <summary>
        /// Set by dependency injection before the first render; the Products getter dereferences it
        /// on every read.
        /// </summary>
        [Inject]
        private ProductsService ProductsService { get; set; }
        /// <summary>
        /// Returns the service's own list on each read, so the grid, the SearchBox and the add and
        /// delete handlers all work on that one list.
        /// </summary>
        public List<Product> Products
        {
            get => ProductsService.Products;
        }

        /// <summary>
        /// Backing model for the add form. ProductSubmit adds this instance itself to the list and
        /// starts a new one.
        /// </summary>
        private Product Product { get; set; } = new Product();

        /// <summary>
        /// The three choices offered by the Category column's drop-down editor.
        /// </summary>
        public List<string> Categories = new List<string> { "Furniture", "Food", "Technology" };


        /// <summary>
        /// Maps the toggle's bool onto the grid's enum: true gives GridLines.Both and false gives
        /// GridLines.None, with no other value produced.
        /// </summary>
        private PeltaTra.UI.GridLines GridLines { get => _gridLinesVisible ? PeltaTra.UI.GridLines.Both : PeltaTra.UI.GridLines.None; }

        /// <summary>
        /// The integer first arguments are sequence numbers that Blazor's diff uses to match frames
        /// between renders, so each stays a fixed literal tied to its place in the code; computing
        /// them at run time would make the diff pair up the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Title", "NextGrid");
            builder.AddAttribute(2, "LinkTitle", "Reference");
            builder.AddAttribute(3, "LinkUrl", "http://help.docs.example/en-us/Topic/Library/Blazor/Components/NextGrid");
            builder.CloseComponent();
            builder.AddMarkupContent(5, "<p>For data to be shown in the grid <code class=\"parameter\">ItemsSource</code> need to be set.</p>\r\n\r\n");

            // Flex row holding the full-width grid column, a vertical splitter and the 320px
            // properties panel, each closed in turn further down.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "style", "display: flex");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "width: 100%");

            builder.OpenComponent<Toolbar>(10);
            builder.AddAttribute(11, "Style", "margin-bottom: 10px");
            // Child content is built by a lambda that receives its own builder, so toolbar, button
            // and grid children are written to that builder and not to the outer one.
            builder.AddAttribute(12, "ChildContent", new RenderFragment(toolbar =>
            {
                toolbar.OpenComponent<ToolButton>(13);
                // The Add button only opens the add dialog; the product is created later, when the
                // form submits.
                toolbar.AddAttribute(14, "OnClick", EventCallback.Factory.Create(this, HandleAddClick));
                toolbar.AddAttribute(15, "ChildContent", new RenderFragment(button =>
                {
                    button.AddMarkupContent(16, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\"><path d=\"M10.5 8.25C10.5 7.2835 11.2835 6.5 12.25 6.5H24V15.25C24 17.3211 25.6789 19 27.75 19H37.5V39.75C37.5 40.7165 36.7165 41.5 35.75 41.5H24.2608C23.7353 42.4086 23.1029 43.2476 22.3809 44H35.75C38.0972 44 40 42.0972 40 39.75V18.4142C40 17.8175 39.7629 17.2452 39.341 16.8232L27.1768 4.65901C26.7548 4.23705 26.1825 4 25.5858 4H12.25C9.90279 4 8 5.90279 8 8.25V22.9963C8.79632 22.6642 9.63275 22.4091 10.5 22.2402V8.25ZM35.4822 16.5H27.75C27.0596 16.5 26.5 15.9404 26.5 15.25V7.51777L35.4822 16.5ZM24 35C24 41.0751 19.0751 46 13 46C6.92487 46 2 41.0751 2 35C2 28.9249 6.92487 24 13 24C19.0751 24 24 28.9249 24 35ZM14 28C14 27.4477 13.5523 27 13 27C12.4477 27 12 27.4477 12 28V34H6C5.44771 34 5 34.4477 5 35C5 35.5523 5.44771 36 6 36H12V42C12 42.5523 12.4477 43 13 43C13.5523 43 14 42.5523 14 42V36H20C20.5523 36 21 35.5523 21 35C21 34.4477 20.5523 34 20 34H14V28Z\" fill=\"#212121\"></path></svg>\r\n                ");
                    button.AddMarkupContent(17, "<span>Add</span>");
                }));
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            // ItemsSource is the service list itself, so adding or removing items there shows up
            // on the next render.
            builder.OpenComponent<NextGrid<Product>>(19);
            builder.AddAttribute(20, "ItemsSource", Products);
            builder.AddAttribute(21, "EmptyText", "No products");
            builder.AddAttribute(22, "GridLines", GridLines);
            builder.AddAttribute(23, "SingleCellSelection", _singleCellSelection);
            builder.AddAttribute(24, "ShowFooters", _showFooter);
            builder.AddAttribute(25, "ActiveGridLayoutIndex", 0);
            builder.AddAttribute(26, "SelectedItem", SelectedProduct);
            // The callback stores the grid's new selection, completing the two-way binding with
            // SelectedItem.
            builder.AddAttribute(27, "SelectedItemChanged", EventCallback.Factory.Create<Product>(this, value => SelectedProduct = value));
            builder.AddAttribute(28, "ChildContent", new RenderFragment(grid =>
            {
                // The single layout child, matching the ActiveGridLayoutIndex of 0 passed above.
                grid.OpenComponent<DetailsGridLayout<Product>>(29);
                grid.CloseComponent();

                grid.OpenComponent<GridColumn<Product, string>>(31);
                grid.AddAttribute(32, "DataField", "Name");
                grid.AddAttribute(33, "HeaderText", "Product");
                grid.AddAttribute(34, "Size", "100px");
                grid.AddAttribute(35, "CanEdit", true);
                // Writes the edited text straight onto the row's Name.
                grid.AddAttribute(36, "SetEditValue", new Action<Product, string>((p, v) => p.Name = v));
                grid.AddAttribute(37, "FooterText", "Total:");
                grid.AddAttribute(38, "EditingTemplate", new RenderFragment<Product>(product => editor =>
                {
                    editor.OpenComponent<ButtonTextBox>(39);
                    editor.AddAttribute(40, "Value", product.Name);
                    // Each row's editor captures its own product; clicking the button opens the
                    // Search dialog, whose Ok later renames SelectedProduct.
                    editor.AddAttribute(41, "OnButtonClick", EventCallback.Factory.Create(this, () => HandleProductButtonClick(product)));
                    editor.AddAttribute(42, "ButtonContent", new RenderFragment(buttonContent =>
                    {
                        buttonContent.AddMarkupContent(43, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\"><path d=\"M20 6C12.268 6 6 12.268 6 20C6 27.732 12.268 34 20 34C23.4159 34 26.5461 32.7766 28.9763 30.7441L39.8662 41.6339C40.3543 42.122 41.1458 42.122 41.6339 41.6339C42.1221 41.1457 42.1221 40.3543 41.6339 39.8661L30.7441 28.9763C32.7766 26.5461 34 23.4159 34 20C34 12.268 27.732 6 20 6ZM8.5 20C8.5 13.6487 13.6487 8.5 20 8.5C26.3513 8.5 31.5 13.6487 31.5 20C31.5 26.3513 26.3513 31.5 20 31.5C13.6487 31.5 8.5 26.3513 8.5 20Z\" fill=\"#212121\"></path></svg>");
                    }));
                    editor.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<DropDownListColumn<Product, string>>(45);
                grid.AddAttribute(46, "ItemsSource", Categories);
                grid.AddAttribute(47, "HeaderText", "Category");
                grid.AddAttribute(48, "Size", "80px");
                grid.AddAttribute(49, "CanGroupBy", true);
                grid.AddAttribute(50, "CanEdit", true);
                // GetEditValue and SetEditValue read and write the row's Category, while
                // CellTemplate shows that same string when not editing.
                grid.AddAttribute(51, "GetEditValue", new Func<Product, string>(p => p.Category));
                grid.AddAttribute(52, "SetEditValue", new Action<Product, string>((p, value) => p.Category = value));
                grid.AddAttribute(53, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    cell.AddContent(54, product.Category);
                }));
                // The grid groups and sorts by the property that DataField names.
                grid.AddAttribute(55, "DataField", "Category");
                grid.CloseComponent();

                grid.OpenComponent<SpinColumn<Product>>(56);
                grid.AddAttribute(57, "HeaderText", "Price");
                grid.AddAttribute(58, "Size", "80px");
                grid.AddAttribute(59, "CanEdit", true);
                // Routed through HandleEditing so a cleared editor stores 0, not null.
                grid.AddAttribute(60, "SetEditValue", new Action<Product, double?>((product, value) => HandleEditing(product, value)));
                grid.AddAttribute(61, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    // Shows the price, a space and a USD label, so a price of 12.5 renders as 12.5
                    // USD.
                    cell.AddContent(62, product.Price);
                    cell.AddContent(63, " ");
                    cell.AddMarkupContent(64, "<span class=\"currency\">USD</span>");
                }));
                grid.AddAttribute(65, "EditingTemplate", new RenderFragment<Product>(product => editor =>
                {
                    // The spin box is given the row's price as its starting value.
                    editor.OpenComponent<SpinTextBox>(66);
                    editor.AddAttribute(67, "Value", product.Price);
                    editor.AddAttribute(68, "BorderStyle", PeltaTra.UI.BorderStyle.None);
                    editor.AddAttribute(69, "CondensedButtons", true);
                    editor.AddAttribute(70, "ButtonsOrientation", SpinButtonsOrientation.Horizontal);
                    editor.CloseComponent();
                }));
                grid.CloseComponent();

                // Shows the quantity followed by the unit, so Quantity 12 with Unit kg renders as
                // 12 kg.
                grid.OpenComponent<TextColumn<Product>>(72);
                grid.AddAttribute(73, "HeaderText", "Stock");
                grid.AddAttribute(74, "Size", "60px");
                grid.AddAttribute(75, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    cell.AddContent(76, product.Quantity);
                    cell.AddContent(77, " ");
                    cell.OpenElement(78, "span");
                    cell.AddAttribute(79, "class", "currency");
                    cell.AddContent(80, product.Unit);
                    cell.CloseElement();
                }));
                grid.CloseComponent();

                // Display-only column: it sets no edit callbacks and draws Quantity as a progress
                // bar.
                grid.OpenComponent<GridColumn<Product, double>>(82);
                grid.AddAttribute(83, "HeaderText", "Quantity");
                grid.AddAttribute(84, "Size", "60px");
                grid.AddAttribute(85, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    cell.OpenComponent<ProgressBar>(86);
                    cell.AddAttribute(87, "Value", product.Quantity);
                    // The bar is drawn against a maximum of 30, so a Quantity of 15 sits at half
                    // of that range.
                    cell.AddAttribute(88, "Max", 30d);
                    cell.AddAttribute(89, "Height", "10px");
                    cell.AddAttribute(90, "Width", "100%");
                    cell.CloseComponent();
                }));
                grid.CloseComponent();

                // Editable date column; when LastRestock is null the cell's content is empty.
                grid.OpenComponent<GridColumn<Product, DateOnly?>>(92);
                grid.AddAttribute(93, "HeaderText", "Last Restock");
                grid.AddAttribute(94, "CanEdit", true);
                grid.AddAttribute(95, "Size", "90px");
                grid.AddAttribute(96, "SetEditValue", new Action<Product, DateOnly?>((p, v) => p.LastRestock = v));
                grid.AddAttribute(97, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    cell.AddContent(98, product.LastRestock);
                }));
                grid.AddAttribute(99, "EditingTemplate", new RenderFragment<Product>(product => editor =>
                {
                    // The DatePicker is seeded with the row's current date, and SetEditValue above
                    // stores the result.
                    editor.OpenComponent<DatePicker>(100);
                    editor.AddAttribute(101, "Value", product.LastRestock);
                    editor.CloseComponent();
                }));
                grid.CloseComponent();

                // Only a header and width are set here; the cells come from the column component
                // itself.
                grid.OpenComponent<RatingColumn<Product>>(103);
                grid.AddAttribute(104, "HeaderText", "Rating");
                grid.AddAttribute(105, "Size", "80px");
                grid.CloseComponent();

                grid.OpenComponent<TextColumn<Product>>(107);
                grid.AddAttribute(108, "HeaderText", "Actions");
                grid.AddAttribute(109, "Size", "60px");
                grid.AddAttribute(110, "CellTemplate", new RenderFragment<Product>(product => cell =>
                {
                    cell.OpenComponent<Toolbar>(111);
                    cell.AddAttribute(112, "ChildContent", new RenderFragment(actions =>
                    {
                        actions.OpenComponent<ToolButton>(113);
                        actions.AddAttribute(114, "ButtonStyle", ButtonStyle.Subtle);
                        actions.AddAttribute(115, "Condensed", true);
                        // The lambda captures this row's product, so the confirmation names and
                        // removes the row whose button was clicked.
                        actions.AddAttribute(116, "OnClick", EventCallback.Factory.Create(this, (object e) => HandleDeleteClick(product)));
                        actions.AddAttribute(117, "ToolTip", "Delete");
                        actions.AddAttribute(118, "ChildContent", new RenderFragment(icon =>
                        {
                            icon.AddMarkupContent(119, "<svg viewBox=\"0 0 16 16\" width=\"16\" heigh=\"16\"><path d=\"M6.5 7v4a.5.5 0 001 0V7a.5.5 0 00-1 0zM9 6.5c.28 0 .5.22.5.5v4a.5.5 0 01-1 0V7c0-.28.22-.5.5-.5zM10 4h3a.5.5 0 010 1h-.55l-.76 6.78A2.5 2.5 0 019.21 14H6.79a2.5 2.5 0 01-2.48-2.22L3.55 5H3a.5.5 0 010-1h3a2 2 0 114 0zM8 3a1 1 0 00-1 1h2a1 1 0 00-1-1zM4.56 5l.74 6.67A1.5 1.5 0 006.79 13h2.42c.76 0 1.4-.57 1.5-1.33L11.43 5H4.56z\"></path></svg>");
                        }));
                        actions.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Vertical splitter between the grid column and the properties panel.
            builder.OpenComponent<Splitter>(121);
            builder.AddAttribute(122, "Orientation", Orientation.Vertical);
            builder.AddAttribute(123, "Size", "4px");
            builder.CloseComponent();

            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "style", "width: 320px; padding: 0 8px");
            builder.AddMarkupContent(127, "<h3>Properties</h3>\r\n        ");

            builder.OpenElement(128, "p");
            builder.AddMarkupContent(129, "\r\n            Grid lines<br>\r\n            ");
            builder.OpenComponent<Toggle>(130);
            // Each toggle below is bound two-way to one field that the grid attributes read, so
            // flipping it re-renders the grid with the new setting.
            builder.AddAttribute(131, "IsChecked", _gridLinesVisible);
            builder.AddAttribute(132, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, value => _gridLinesVisible = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(134, "p");
            builder.AddMarkupContent(135, "\r\n            Single cell selection<br>\r\n            ");
            builder.OpenComponent<Toggle>(136);
            builder.AddAttribute(137, "IsChecked", _singleCellSelection);
            builder.AddAttribute(138, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, value => _singleCellSelection = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(140, "p");
            builder.AddMarkupContent(141, "\r\n            Show footer<br>\r\n            ");
            builder.OpenComponent<Toggle>(142);
            builder.AddAttribute(143, "IsChecked", _showFooter);
            builder.AddAttribute(144, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, value => _showFooter = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The form edits the current Product instance; because no validator component is added
            // inside it, a submit reaches OnValidSubmit and ProductSubmit.
            builder.OpenComponent<EditForm>(146);
            builder.AddAttribute(147, "Model", Product);
            builder.AddAttribute(148, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ProductSubmit));
            builder.AddAttribute(149, "ChildContent", new RenderFragment<EditContext>(context => form =>
            {
                form.OpenComponent<Dialog>(150);
                form.AddAttribute(151, "Title", "Add product");
                // Ok is both the submit and the primary button, and Close dismisses the dialog
                // without adding anything.
                form.AddAttribute(152, "Buttons", DialogButton.Ok | DialogButton.Close);
                form.AddAttribute(153, "SubmitButton", DialogButton.Ok);
                form.AddAttribute(154, "PrimaryButton", DialogButton.Ok);
                form.AddAttribute(155, "OnButtonClick", EventCallback.Factory.Create<DialogButton>(this, HandleAddButtonClick));
                form.AddAttribute(156, "IsOpen", _addDialogOpen);
                form.AddAttribute(157, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => _addDialogOpen = value));
                form.AddAttribute(158, "ChildContent", new RenderFragment(dialog =>
                {
                    dialog.OpenElement(159, "article");
                    dialog.AddAttribute(160, "style", "display: flex; gap: 8px; width: 100%; justify-content: space-evenly");

                    dialog.OpenElement(161, "section");
                    dialog.OpenElement(162, "p");
                    dialog.AddMarkupContent(163, "<label style=\"display: block\">Product name:</label>\r\n                    ");
                    dialog.OpenComponent<TextBox>(164);
                    // These editors read from and write to whichever Product is current, so after
                    // ProductSubmit swaps in a new instance they render blank.
                    dialog.AddAttribute(165, "Value", Product.Name);
                    dialog.AddAttribute(166, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Product.Name = value));
                    dialog.CloseComponent();
                    dialog.CloseElement();

                    dialog.OpenElement(168, "p");
                    dialog.AddMarkupContent(169, "<label style=\"display: block\">Price:</label>\r\n                    ");
                    dialog.OpenComponent<SpinTextBox>(170);
                    dialog.AddAttribute(171, "Value", Product.Price);
                    dialog.AddAttribute(172, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Product.Price = value));
                    dialog.CloseComponent();
                    dialog.CloseElement();
                    dialog.CloseElement();

                    dialog.OpenElement(174, "section");
                    dialog.OpenElement(175, "p");
                    dialog.AddMarkupContent(176, "<label style=\"display: block\">Description:</label>\r\n                    ");
                    dialog.OpenComponent<TextBox>(177);
                    // Two-line multiline box for the description.
                    dialog.AddAttribute(178, "Multiline", true);
                    dialog.AddAttribute(179, "LinesCount", 2);
                    dialog.AddAttribute(180, "Value", Product.Description);
                    dialog.AddAttribute(181, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Product.Description = value));
                    dialog.CloseComponent();
                    dialog.CloseElement();
                    dialog.CloseElement();

                    dialog.CloseElement();
                }));
                form.CloseComponent();
            }));
            builder.CloseComponent();

            // Delete confirmation, opened by HandleDeleteClick and answered by
            // HandleDeleteProduct.
            builder.OpenComponent<Dialog>(183);
            builder.AddAttribute(184, "Title", "Confirmation");
            // No is the primary button, so the default answer keeps the product.
            builder.AddAttribute(185, "PrimaryButton", DialogButton.No);
            builder.AddAttribute(186, "Buttons", DialogButton.Yes | DialogButton.No);
            builder.AddAttribute(187, "Height", "180px");
            builder.AddAttribute(188, "OnButtonClick", EventCallback.Factory.Create<DialogButton>(this, HandleDeleteProduct));
            builder.AddAttribute(189, "IsOpen", _confirmDialogOpen);
            builder.AddAttribute(190, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => _confirmDialogOpen = value));
            builder.AddAttribute(191, "ChildContent", new RenderFragment(dialog =>
            {
                dialog.AddMarkupContent(192, "\r\n    Are you sure at you want to delete product:<br>\r\n    ");
                // Null-conditional, so the text is empty when no product has been chosen yet.
                dialog.AddContent(193, _deletionProduct?.Name);
            }));
            builder.CloseComponent();

            // Search dialog, opened from the Name editor's button; its buttons go to
            // HandleProductChangeClick.
            builder.OpenComponent<Dialog>(195);
            builder.AddAttribute(196, "Title", "Search");
            builder.AddAttribute(197, "Buttons", DialogButton.Ok | DialogButton.Cancel);
            builder.AddAttribute(198, "PrimaryButton", DialogButton.Cancel);
            builder.AddAttribute(199, "DialogSize", PeltaTra.UI.DialogSize.Large);
            builder.AddAttribute(200, "OnButtonClick", EventCallback.Factory.Create<DialogButton>(this, HandleProductChangeClick));
            builder.AddAttribute(201, "IsOpen", _searchDialogOpen);
            builder.AddAttribute(202, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => _searchDialogOpen = value));
            builder.AddAttribute(203, "ChildContent", new RenderFragment(dialog =>
            {
                dialog.AddMarkupContent(204, "<p>Search for a product from the list.</p>\r\n    ");
                dialog.AddMarkupContent(205, "<label style=\"display: block\">Product name:</label>\r\n    ");
                dialog.OpenComponent<SearchBox<Product>>(206);
                dialog.AddAttribute(207, "ItemsSource", Products);
                // Passes a null char for TagsSeparator.
                dialog.AddAttribute(208, "TagsSeparator", default(char?));
                dialog.AddAttribute(209, "Selected", _foundProduct);
                // Stores the pick in _foundProduct, where HandleProductChangeClick reads it.
                dialog.AddAttribute(210, "SelectedChanged", EventCallback.Factory.Create<Product>(this, value => _foundProduct = value));
                dialog.AddAttribute(211, "ItemTemplate", new RenderFragment<SearchResultContext<Product>>(result => item =>
                {
                    // Each search result is shown by its Name.
                    item.AddContent(212, result.Value.Name);
                }));
                dialog.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets the flag the add dialog's IsOpen reads, then asks for a render so the dialog
        /// appears.
        /// </summary>
        private void HandleAddClick()
        {
            _addDialogOpen = true;
            StateHasChanged();
        }

        /// <summary>
        /// Only opens the Search dialog; the row whose name changes on Ok is SelectedProduct.
        /// </summary>
        private void HandleProductButtonClick(Product product)
        {
            _searchDialogOpen = true;
        }

        /// <summary>
        /// Records the product before opening the dialog, so the confirmation can show its name and
        /// Yes knows what to remove. With the callback created on this component, Blazor re-renders
        /// after the handler even without an explicit StateHasChanged call.
        /// </summary>
        private void HandleDeleteClick(Product product)
        {
            _deletionProduct = product;
            _confirmDialogOpen = true;
        }

        /// <summary>
        /// Acts only when all three hold: Ok was pressed, a product was found and a row is
        /// selected. Under those conditions the selected row takes the found name.
        /// </summary>
        private void HandleProductChangeClick(DialogButton dialogButton)
        {
            // For example, Ok with a found product named Desk while a row is selected sets that
            // row's Name to Desk; Cancel, or a missing found product or selection, leaves every
            // row as it was.
            if (dialogButton == DialogButton.Ok && _foundProduct is not null && SelectedProduct is not null)
            {
                SelectedProduct.Name = _foundProduct.Name;
                // Writes the copied name to the console.
                Console.WriteLine("Product: " + _foundProduct.Name);
            }
        }

        private void HandleAddButtonClick(DialogButton dialogButton)
        {
        }

        private void HandleDeleteProduct(DialogButton dialogButton)
        {
            // Any answer other than Yes leaves the list unchanged.
            if (dialogButton == DialogButton.Yes)
            {
                // Guarded because the dialog can answer Yes while no product has been recorded; in
                // that case only a re-render follows.
                if(_deletionProduct is not null)
                {
                    // Removes the product from the shared service list by reference equality
                    // unless Product overrides Equals, so the grid drops that row on the next
                    // render.
                    Products.Remove(_deletionProduct);
                }

                StateHasChanged();
            }
        }

        private void HandleEditing(Product product, double? value)
        {
            // A null value from a cleared spin box is stored as 0, so a price of 12.5 that is
            // cleared becomes 0, never null.
            product.Price = value ?? 0;
            StateHasChanged();
        }

        /// <summary>
        /// Adds the form's model instance and closes the dialog. The form then starts a new
        /// Product, so the next Add does not edit the one now in the list.
        /// </summary>
        void ProductSubmit()
        {
            Products.Add(Product);
            Product = new Product();
            // Clears the flag so the dialog's IsOpen is false on the re-render that follows.
            _addDialogOpen = false;
            StateHasChanged();
        }
    }
}
