/*
 * Renders the popup as a sibling div after the button, not inside it. The open state is kept only
 * in this component, so a parent can't close the popup. Each click toggles that state when a
 * PopupMenu exists and then always raises OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Small toolbar button. A PopupMenu fragment is shown beside the button after one click and hidden
/// after the next.
/// </summary>
public class ToolButton : ComponentBase
{
    /// <summary>
    /// Starts closed, and only HandleClickAsync changes it.
    /// </summary>
    private bool _isPopupOpen;

    [Parameter]
    public ButtonStyle ButtonStyle { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public bool Condensed { get; set; }
    [Parameter]
    public string CssClass { get; set; }
    [Parameter]
    public InteractionEffect HoverEffect { get; set; }
    [Parameter]
    public EventCallback OnClick { get; set; }
    [Parameter]
    public RenderFragment PopupMenu { get; set; }
    [Parameter]
    public string ToolTip { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", GetCssClass());
        builder.AddAttribute(3, "title", ToolTip);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
        if (_isPopupOpen)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "ToolButtonPopup");
            builder.AddContent(8, PopupMenu);
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Joins the base names, the style class, the hover-effect class, Condensed when set, and the
    /// caller's CssClass last.
    /// </summary>
    protected string GetCssClass()
        => new CssBuilder("ToolButtonBase ToolButton")
            .Add(ButtonStyle.ToCssClass())
            .Add(HoverEffect.ToCssClass())
            .Append("Condensed", Condensed)
            .Add(CssClass)
            .ToString();

    private async Task HandleClickAsync()
    {
        // Without a PopupMenu the state never opens, so the popup div is never rendered, but
        // OnClick still fires.
        if (PopupMenu is not null)
            _isPopupOpen = !_isPopupOpen;
        await OnClick.InvokeAsync();
    }
}
