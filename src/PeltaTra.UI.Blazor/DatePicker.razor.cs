/*
 * Renders a date input with a drop-down calendar. A wrapper div holds an InplaceInput bound to a
 * local copy of Value and a button whose mouse-down toggles the open state and refocuses the
 * wrapper. While open, the picker also shows a DropPanel with a DateSelector and an optional Today
 * button. Typing, picking in the calendar and pressing Today all change the date through
 * SetValueAsync, which updates the local copy and then raises ValueChanged. The panel closes on a
 * pick, on Today, or when DropPanel reports a click outside it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;


public partial class DatePicker : ComponentBase
{
    /// <summary>
    /// Added as a bare attribute to the elements this component emits itself, and inside its
    /// default SVG markup, so stylesheet rules scoped to this component match them; child
    /// components such as InplaceInput are not marked from here.
    /// </summary>
    private const string ScopeAttribute = "b-gswrzn827i";

    /// <summary>
    /// Decides whether the DropPanel subtree is emitted at all; while false the calendar component
    /// does not exist.
    /// </summary>
    private bool _isOpen;
    /// <summary>
    /// The wrapper div, captured on each render and used as the focus target after a toggle.
    /// </summary>
    private ElementReference _reference;
    /// <summary>
    /// Working copy fed to the input and the calendar; OnParametersSet overwrites it from Value,
    /// and SetValueAsync overwrites it from user input.
    /// </summary>
    private DateOnly? _value;
    
    [Parameter] public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string CssClass { get; set; }
    
    [CascadingParameter]
    internal IInplaceParent InplaceParent { get; set; }

    [Parameter] public DateOnly? Value { get; set; }
    [Parameter] public EventCallback<DateOnly?> ValueChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position rather than counted per render, so the
        // renderer's diff can match frames between renders.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", GetCssClass());
        // Stopping click propagation keeps clicks inside the picker from reaching onclick handlers
        // on ancestor elements.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.AddAttribute(3, ScopeAttribute);
        builder.AddElementReferenceCapture(4, element => _reference = element);

        // The input works on the local copy _value; a typed date is reported through ValueChanged.
        builder.OpenComponent<InplaceInput<DateOnly?>>(5);
        builder.AddAttribute(6, "Placeholder", Placeholder);
        builder.AddAttribute(7, "Value", _value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, SetValueAsync));
        builder.CloseComponent();

        builder.AddMarkupContent(9, "\r\n    ");

        builder.OpenElement(10, "button");
        // The toggle runs on mouse-down, not click; the default is prevented so the button does
        // not take focus itself, and HandleMouseDown focuses the wrapper div instead.
        builder.AddAttribute(11, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseDown));
        builder.AddEventStopPropagationAttribute(12, "onmousedown", true);
        builder.AddEventPreventDefaultAttribute(13, "onmousedown", true);
        builder.AddAttribute(14, ScopeAttribute);
        builder.AddContent(15, DropDownButtonContent);
        builder.CloseElement();

        // Because the panel leaves the tree when closed, each opening creates a fresh
        // DateSelector, whose initialisation starts the view on the month of the current value, or
        // today's month when there is none.
        if (_isOpen)
        {
            builder.OpenComponent<DropPanel>(16);
            // An outside click only closes. The calendar's OnSelect below uses the same method and
            // ignores the date it carries, because DateSelector raises SelectedDateChanged first,
            // so the value has already reached SetValueAsync.
            builder.AddAttribute(17, "OnClickOutside", EventCallback.Factory.Create(this, HandleSelect));
            builder.AddAttribute(18, "AddPadding", false);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenElement(20, "div");
                panel.AddAttribute(21, "class", "DatePickerPanel");
                panel.AddAttribute(22, ScopeAttribute);
                panel.OpenComponent<DateSelector>(23);
                panel.AddAttribute(24, "OnSelect", EventCallback.Factory.Create<DateOnly?>(this, HandleSelect));
                panel.AddAttribute(25, "SelectedDate", _value);
                // A date picked in the calendar is reported through ValueChanged as well.
                panel.AddAttribute(26, "SelectedDateChanged", EventCallback.Factory.Create<DateOnly?>(this, SetValueAsync));
                panel.CloseComponent();
                panel.CloseElement();

                // TodayButton defaults to true, so this footer appears unless the owner turns it
                // off.
                if (TodayButton)
                {
                    panel.OpenElement(27, "div");
                    panel.AddAttribute(28, "class", "Buttons");
                    panel.AddAttribute(29, ScopeAttribute);
                    // As in the calendar, a press keeps the focus where it is, so an editor in a
                    // grid cell is still editing when the click lands.
                    panel.AddEventPreventDefaultAttribute(30, "onmousedown", true);
                    panel.AddEventStopPropagationAttribute(31, "onmousedown", true);
                    panel.OpenComponent<Button>(32);
                    panel.AddAttribute(33, "OnClick", EventCallback.Factory.Create(this, HandleTodayClickAsync));
                    panel.AddAttribute(34, "ChildContent", (RenderFragment)(buttonContent => buttonContent.AddContent(35, "Today")));
                    panel.CloseComponent();
                    panel.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Value is copied on every parameter update, so a new date from the owner shows at once.
    /// </summary>
    protected override void OnParametersSet()
    {
        _value = Value;
        base.OnParametersSet();
    }
}


public partial class DatePicker
{
    protected string GetCssClass()
    {
        string cssClass = "DatePickerBase DatePicker";
        // With an ancestor cascading an IInplaceParent the result is "DatePickerBase DatePicker
        // Inplace"; otherwise the last class is left off.
        if (InplaceParent is not null)
            cssClass += " Inplace";
        return cssClass;
    }

    protected async Task HandleMouseDown()
    {
        // Each mouse-down flips the state, so a second press closes the panel; the component
        // re-renders because the callback was created with this as its receiver.
        _isOpen = ! _isOpen;
        await _reference.FocusAsync();
    }

    protected void HandleSelect()
    {
        // Only closes; no value is touched here, so a pick must already have gone through
        // SetValueAsync.
        _isOpen = false;
    }
    
    protected async Task HandleTodayClickAsync()
    {
        // DateTime.Now reads the clock of the process running the component, so this is the local
        // date there; the value is sent before the panel is marked closed.
        await SetValueAsync(DateOnly.FromDateTime(DateTime.Now));
        _isOpen = false;
    }

    private async Task SetValueAsync(DateOnly? value)
    {
        // The local copy changes first, so the input and calendar show the new date on the next
        // render even before the owner passes Value back.
        _value = value;
        await ValueChanged.InvokeAsync(_value);
    }

    private async Task SetValueAsync(string value)
    {
        // Text that DateOnly.TryParse cannot read under the current culture is ignored; neither
        // the value nor ValueChanged is touched.
        if(DateOnly.TryParse(value, out var date))
        {
            await SetValueAsync(date);
        }
    }

    /// <summary>
    /// The default drop-button content is a 16-pixel SVG icon; an owner can pass any fragment
    /// instead.
    /// </summary>
    [Parameter]
    public RenderFragment DropDownButtonContent { get; set; } = builder =>
    {
        builder.AddMarkupContent(34, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\" b-gswrzn827i><path d=\"M8.36612 16.1161C7.87796 16.6043 7.87796 17.3957 8.36612 17.8839L23.1161 32.6339C23.6043 33.122 24.3957 33.122 24.8839 32.6339L39.6339 17.8839C40.122 17.3957 40.122 16.6043 39.6339 16.1161C39.1457 15.628 38.3543 15.628 37.8661 16.1161L24 29.9822L10.1339 16.1161C9.64573 15.628 8.85427 15.628 8.36612 16.1161Z\" fill=\"#212121\" b-gswrzn827i></path></svg>");
    };

    /// <summary>
    /// Empty by default and forwarded unchanged to the InplaceInput on every render.
    /// </summary>
    [Parameter] public string Placeholder { get; set; } = "";

    [Parameter] public bool TodayButton { get; set; } = true;
}
