using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Text editor for one grid cell that registers with a cascaded inplace parent, takes focus on its
/// first render and ends editing on Enter or blur.
/// </summary>
public class InplaceInput<T> : ComponentBase, IInplaceEdit<T>
{
    private ElementReference _reference;
    private T _value;
    private string _text;

    [CascadingParameter]
    internal IInplaceParent InplaceParent { get; set; }

    [CascadingParameter]
    public int ColIndex { get; set; }

    [CascadingParameter]
    public int RowIndex { get; set; }

    [Parameter]
    public T Value { get; set; }

    [Parameter]
    public EventCallback<T> ValueChanged { get; set; }

    [Parameter]
    public string Placeholder { get; set; } = "";

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Focus has to wait until after the first render, when the input element and its reference
        // exist.
        if (firstRender) await _reference.FocusAsync();
    }
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // <input class="InplaceInput"
        __builder.OpenElement(0, "input");
        __builder.AddAttribute(1, "class", "InplaceInput");
        __builder.AddAttribute(2, "type", "text");
        __builder.AddAttribute(3, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, HandleInput));
        // @onkeydown="@HandleKeyDownAsync" @onkeydown:stopPropagation="true" @onmousedown:stopPropagation="true" @onfocus="@HandleFocus" @onblur="@HandleBlur"
        __builder.AddAttribute(4, "onkeydown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, HandleKeyDownAsync));
        // Keeps key presses from reaching the grid's own handlers while editing, so keys like
        // Enter are handled only here.
        __builder.AddEventStopPropagationAttribute(5, "onkeydown", true);
        // Stops clicks inside the editor from reaching the grid, which could otherwise treat them
        // as a new cell click.
        __builder.AddEventStopPropagationAttribute(6, "onmousedown", true);
        __builder.AddAttribute(7, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, HandleFocus));
        __builder.AddAttribute(8, "onblur", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, HandleBlur));
        // Text being typed stays as typed; otherwise the box shows the value.
        __builder.AddAttribute(9, "value", (object)_text ?? Microsoft.AspNetCore.Components.BindConverter.FormatValue(
    _value));
        __builder.AddAttribute(10, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, TakeText));
        __builder.SetUpdatesAttributeName("value");
        __builder.AddAttribute(11, "placeholder", Placeholder);
        __builder.AddAttribute(12, "b-qovchzg0la");
        __builder.AddElementReferenceCapture(13, __value => _reference = __value);
        // </input>
        __builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        _value = this.Value;

        base.OnInitialized();

        // Without a cascaded parent the input works as a plain bound text box with no editing
        // lifecycle.
        if (InplaceParent != null)
        {
            InplaceParent.InplaceEdit = this;

            InplaceParent.StartEditing<T>(this);
        }
    }

    /// <summary>
    /// A new value from the owner replaces the text being typed; the owner passing back the value
    /// just reported keeps it.
    /// </summary>
    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        if (!EqualityComparer<T>.Default.Equals(this.Value, _value))
            _text = null;
        _value = this.Value;
    }

    protected void HandleBlur(FocusEventArgs eventArgs)
    {
        // Losing focus ends editing with true passed, the same argument the Enter path uses.
        InplaceParent?.EndEditing(true);
        InplaceParent?.SetEditorFocused(false);
    }

    protected void HandleFocus(FocusEventArgs eventArgs)
    {
        InplaceParent?.SetEditorFocused(true);
    }

    protected async Task HandleInput(ChangeEventArgs eventArgs)
    {
        // The input event carries the text, which the framework's converter turns into T; only
        // text that reads as its value is reported, so a half-typed date such as "3/1" is not.
        _text = (string)eventArgs.Value;
        if (BindConverter.TryConvertTo<T>(_text, System.Globalization.CultureInfo.CurrentCulture, out T value)
            && $"{BindConverter.FormatValue(value)}" == _text)
            await SetValue(value);
    }

    /// <summary>
    /// Enter or leaving the box takes any typed text that converts; the box then shows the value.
    /// </summary>
    private async Task TakeText()
    {
        if (_text is not null && BindConverter.TryConvertTo<T>(_text, System.Globalization.CultureInfo.CurrentCulture, out T value))
            await SetValue(value);
        _text = null;
    }

    protected virtual async Task HandleKeyDownAsync(KeyboardEventArgs eventArgs)
    {
        // If we are in the part of the inplace system answer to the <enter> key and end editing
        if (this.InplaceParent != null && eventArgs.Key == "Enter")
        {
            await TakeText();
            await this.InplaceParent.EndEditingAsync(true);
        }
    }

    /// <summary>
    /// Returns the value last reported or taken, which the owner may not have passed back yet.
    /// </summary>
    public object GetValue()
    {
        return _value;
    }

    public async Task SetValue(T value)
    {
        _value = value;

        await ValueChanged.InvokeAsync(this._value);
    }
}
