/*
 * Shows a button and a popup menu with one option, Abc, that uses the button as its Target. The
 * button element is captured into _buttonReference while rendering, and OnAfterRender triggers a
 * second render so the menu receives that reference. _isOpen is bound both ways to the menu's
 * IsOpen.
 */
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/PopupMenu")]  
public class PopupMenuPage : ComponentBase
{
    /// <summary>
    /// Starts false. In this page only the IsOpenChanged callback changes it.
    /// </summary>
    private bool _isOpen;
    /// <summary>
    /// Holds the default value until the first render captures the button, so the menu's first
    /// Target is an empty reference.
    /// </summary>
    private ElementReference _buttonReference;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.Demo.Components.Heading>(0);
        __builder.AddAttribute(1, "Title", "PopupMenu");
        __builder.AddAttribute(2, "LinkTitle", "Reference");
        __builder.AddAttribute(3, "LinkUrl", "http://help.example/en-us/Topic/Library/Blazor/Components/PopupMenu");
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n\r\n");
        __builder.OpenElement(5, "button");
        // Assigned once the button element exists, which is after BuildRenderTree has already read
        // the field for this render.
        __builder.AddElementReferenceCapture(6, (__value) => {
            _buttonReference = __value;
        }
        );
        __builder.AddContent(7, "Click");
        __builder.CloseElement();
        __builder.AddMarkupContent(8, "\r\n\r\n");
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.PopupMenu>(9);
        // Read at render time, so the menu only receives the real button from the second render
        // onward.
        __builder.AddAttribute(10, "Target", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.ElementReference>(_buttonReference));
        __builder.AddAttribute(11, "IsOpen", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(_isOpen));
        __builder.AddAttribute(12, "IsOpenChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.Boolean>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.Boolean>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _isOpen = __value, _isOpen))));
        __builder.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::PeltaTra.UI.Blazor.PopupMenuOption>(14);
            __builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddContent(16, "Abc");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }

    /// <summary>
    /// The button's reference exists only after the first render, so the page renders once more to
    /// hand it to the menu as its Target.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
            StateHasChanged();
    }
}
