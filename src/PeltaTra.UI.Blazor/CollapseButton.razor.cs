/*
 * Arrow button whose collapsed state lives only in a private flag, so a parent can neither set nor
 * read it. Each click flips the flag, and the re-render adds or drops the Collapsed class. The
 * arrow icon itself is static markup, so any change in its look comes only from styling on that
 * class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Arrow button that flips between its expanded and collapsed look on each click.
/// </summary>
public class CollapseButton : ComponentBase
{
    private bool _isCollapsed;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", new CssBuilder("CollapseButton").Append("Collapsed", _isCollapsed).ToString());
        // The callback is created with this component as receiver, so the component re-renders
        // after the flip.
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _isCollapsed = !_isCollapsed));
        builder.AddMarkupContent(4, "<svg width=\"12\" height=\"12\" viewBox=\"0 0 12 12\"><path d=\"M2.15 4.65a.5.5 0 0 1 .7 0L6 7.79l3.15-3.14a.5.5 0 1 1 .7.7l-3.5 3.5a.5.5 0 0 1-.7 0l-3.5-3.5a.5.5 0 0 1 0-.7Z\" fill=\"currentColor\"></path></svg>");
        builder.CloseElement();
    }
}
