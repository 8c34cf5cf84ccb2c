/*
 * Renders a button that shows the selected item, or a placeholder when none is set, and toggles a
 * DropPanel listing ItemsSource. Pressing the mouse on an item selects it and raises
 * SelectedItemChanged, then OnSelect. Releasing the mouse closes the list, and a click outside the
 * panel closes it too. With CheckBoxes set, each row also shows a CheckBox whose state comes from
 * CheckedItems, a list this component edits in place and reports through CheckedItemsChanged.
 * Item, selected-item, placeholder and arrow markup are templates with defaults that an owner can
 * replace.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public partial class DropDownList<T> : CustomComponent
{
    /// <summary>
    /// Marks this component's own elements and the default templates' markup for its scoped
    /// stylesheet rules.
    /// </summary>
    private const string ScopeAttribute = "b-hmzupq7752";

    /// <summary>
    /// Decides whether the DropPanel is rendered at all; HandleClick flips it and the mouse-up and
    /// outside-click handlers clear it.
    /// </summary>
    private bool _isOpen;

    /// <summary>
    /// The button element, captured on each render and focused on each toggle.
    /// </summary>
    private ElementReference _reference;

    [Parameter] public bool CheckBoxes { get; set; }

    /// <summary>
    /// A null list is swapped for an empty one whenever it is passed, so the checkbox code can add
    /// and remove items directly.
    /// </summary>
    [Parameter] [AllowNull] public IList<T> CheckedItems { get; set; }

    [Parameter] public EventCallback<IList<T>> CheckedItemsChanged { get; set; }

    [Parameter] public RenderFragment FooterTemplate { get; set; }

    [Parameter] public string ItemCssClass { get; set; }

    /// <summary>
    /// Enumerated afresh on every render while the list is open; null renders an empty list area.
    /// </summary>
    [Parameter] public IEnumerable<T> ItemsSource { get; set; }

    [Parameter] public string ListWidth { get; set; }

    [Parameter] public T SelectedItem { get; set; }
    [Parameter]  public bool HideArrow { get; set; }
    [Parameter] public EventCallback<T> SelectedItemChanged { get; set; }
    [Parameter] public EventCallback<T> OnSelect { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", GetCssClass());
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
        builder.AddAttribute(3, "style", GetStyle());
        builder.AddAttribute(4, ScopeAttribute);
        builder.AddElementReferenceCapture(5, element => _reference = element);

        // A null SelectedItem selects the placeholder template; with neither a selected item nor
        // an UnselectedTemplate, the button shows only the arrow.
        if (SelectedItem is not null)
            builder.AddContent(6, SelectedItemTemplate(SelectedItem));
        else if (UnselectedTemplate is not null)
            builder.AddContent(7, UnselectedTemplate);

        if (!HideArrow)
            builder.AddContent(8, DropDownArrow);

        if (_isOpen)
        {
            builder.OpenComponent<DropPanel>(9);
            builder.AddAttribute(10, "OnClickOutside", EventCallback.Factory.Create(this, HandleClickOutside));
            builder.AddAttribute(11, "Style", GetDropPanelStyle());
            builder.AddAttribute(12, "AddPadding", false);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenElement(14, "div");
                panel.AddAttribute(15, "style", "padding-top: 8px");
                panel.AddAttribute(16, ScopeAttribute);
                if (ItemsSource is not null)
                {
                    foreach (var item in ItemsSource)
                    {
                        panel.OpenElement(17, "div");
                        panel.AddAttribute(18, "class", GetItemCssClass(item));
                        // Selection happens on mouse-down, and the mouse-up on the same row then
                        // closes the panel. foreach gives each iteration its own item variable, so
                        // each handler refers to its own row's item.
                        panel.AddAttribute(19, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, async e => await SelectItemAsync(item)));
                        panel.AddAttribute(20, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseUp));
                        panel.AddAttribute(21, ScopeAttribute);
                        if (CheckBoxes)
                        {
                            panel.OpenComponent<CheckBox>(22);
                            // The check state is recomputed from CheckedItems on every render
                            // rather than kept per row.
                            panel.AddAttribute(23, "IsChecked", GetItemIsChecked(item));
                            panel.AddAttribute(24, "OnChecked", EventCallback.Factory.Create<bool>(this, isChecked => HandleChecked(item, isChecked)));
                            panel.CloseComponent();
                        }
                        panel.AddContent(25, ItemTemplate(new StateContext<T>(item, false, false)));
                        panel.CloseElement();
                    }
                }
                panel.CloseElement();

                if (FooterTemplate is not null)
                {
                    panel.OpenElement(26, "footer");
                    panel.AddAttribute(27, ScopeAttribute);
                    panel.AddContent(28, FooterTemplate);
                    panel.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
    
    protected override void OnParametersSet()
    {
        if (CheckedItems is null)
            CheckedItems = new List<T>();
        
        base.OnParametersSet();
    }
}


public partial class DropDownList<T>
{
    protected string GetCssClass()
    {
        // For example, ItemCssClass "Wide" with the list open gives "DropDownButton Wide isOpen".
        var cssClass = "DropDownButton";
        if (ItemCssClass is not null)
            cssClass += " " + ItemCssClass;
        if (_isOpen)
            cssClass += " isOpen";
        return cssClass;
    }

    protected string GetDropPanelStyle()
    {
        // Without ListWidth the panel's style is empty; "240px" gives "width: 240px", inserted as
        // given.
        if (ListWidth is null)
            return "";

        return $"width: {ListWidth}";
    }

    protected bool GetItemIsChecked(T item)
    {
        // Membership uses the list's own Contains; for a List<T> this is the default equality of
        // T.
        return CheckedItems.Contains(item);
    }

    protected string GetItemCssClass(T item)
    {
        var cssClass = "Item";

        if (ItemCssClass is not null)
            cssClass += " " + ItemCssClass;

        // EqualityComparer<T>.Default handles null on either side and uses T's own Equals, so rows
        // can match by value rather than by reference.
        if (EqualityComparer<T>.Default.Equals(item, SelectedItem))
        {
            cssClass += " Selected";
        }

        return cssClass;
    }

    protected async Task HandleClick()
    {
        // Each click flips the state, so the same button opens and closes the list; the button
        // then takes focus and the component re-renders.
        _isOpen = !_isOpen;
        await _reference.FocusAsync();
        StateHasChanged();
    }

    protected void HandleMouseUp()
    {
        // Runs on mouse-up over any item row, after the mouse-down on that row has made the
        // selection.
        _isOpen = false;
    }

    private void HandleClickOutside()
    {
        _isOpen = false;
    }

    public void HandleChecked(T item, bool isChecked)
    {
        // Checking appends even if the item is already present, and unchecking removes only its
        // first occurrence; the same list instance is then passed to CheckedItemsChanged.
        if (isChecked)
            CheckedItems.Add(item);
        else CheckedItems.Remove(item);
        CheckedItemsChanged.InvokeAsync(CheckedItems);
        StateHasChanged();
    }

    public async Task SelectItemAsync(T item)
    {
        // SelectedItem is set locally so the button shows the new item at once; the owner's next
        // parameter update replaces it with whatever the owner binds. SelectedItemChanged is
        // awaited before OnSelect.
        SelectedItem = item;
        await SelectedItemChanged.InvokeAsync(item);
        await OnSelect.InvokeAsync(item);
    }
}


public partial class DropDownList<T>
{
    [Parameter]
    public RenderFragment DropDownArrow { get; set; } = builder =>
    {
        builder.AddMarkupContent(29, "<svg width=\"12\" height=\"12\" viewBox=\"0 0 12 12\" fill=\"none\" b-hmzupq7752><path d=\"M2.14645 4.64645C2.34171 4.45118 2.65829 4.45118 2.85355 4.64645L6 7.79289L9.14645 4.64645C9.34171 4.45118 9.65829 4.45118 9.85355 4.64645C10.0488 4.84171 10.0488 5.15829 9.85355 5.35355L6.35355 8.85355C6.15829 9.04882 5.84171 9.04882 5.64645 8.85355L2.14645 5.35355C1.95118 5.15829 1.95118 4.84171 2.14645 4.64645Z\" fill=\"#212121\" b-hmzupq7752></path></svg>");
    };
    
    /// <summary>
    /// The default row markup writes the context's Value as text in a span; content added as an
    /// object renders through its string form.
    /// </summary>
    [Parameter] public RenderFragment<StateContext<T>> ItemTemplate { get; set; } = 
        context => __builder =>
        {
            __builder.OpenElement(30, "span");
            __builder.AddAttribute(31, ScopeAttribute);
            __builder.AddContent(32, context.Value);
            __builder.CloseElement();
        };

    [Parameter] 
    public RenderFragment<T> SelectedItemTemplate { get; set; } = 
        context => __builder =>
        {
            __builder.OpenElement(33, "span");
            __builder.AddAttribute(34, ScopeAttribute);
            __builder.AddContent(35, context);
            __builder.CloseElement();
        };

    [Parameter]
    public RenderFragment UnselectedTemplate { get; set; } = builder =>
    {
        builder.AddMarkupContent(36, "<span b-hmzupq7752>(Select)</span>");
    };
}
