/*
 * Renders the "/CheckBox" demo page with a CheckBox, two RadioButton<string> items and a Toggle,
 * keeping the radio choice and toggle state in two fields. Each radio receives _selectedValue as
 * Input and writes a new value back through InputChanged. The Toggle does the same with
 * _isToggleChecked through IsCheckedChanged. Since every callback is created with this page as
 * receiver, the page re-renders after each one, so the "Selected is:" line and the conditional
 * paragraph follow the latest values.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/CheckBox")]
public class CheckBoxPage : ComponentBase
{
    /// <summary>
    /// Holds the Value of the chosen radio. Both radios read it and write it, so it is the single
    /// source of the current choice.
    /// </summary>
    private string _selectedValue = "";

    /// <summary>
    /// Defaults to false, so the "Toggle is checked!" paragraph is absent on first render.
    /// </summary>
    private bool _isToggleChecked;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PeltaTra.UI.Blazor.Demo.Components.Heading>(0);
        __builder.AddAttribute(1, "Title", "CheckBox, radio, toggle");
        // This Heading takes its link as a NavLink in ChildContent, whereas the Toggle heading
        // below passes LinkTitle and LinkUrl.
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<NavLink>(3);
            __builder2.AddAttribute(4, "href", "http://help.vendor.example/en-us/Topic/Library/Blazor/Components/CheckBox/Reference/Classes/CheckBox");
            __builder2.AddAttribute(5, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder3) =>
            {
                __builder3.AddContent(6, "Reference");
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\r\n\r\n");
        __builder.AddMarkupContent(8, "<h1>CheckBox</h1>\r\n");
        __builder.AddMarkupContent(9, "<p><code class=\"parameter\">IsChecked</code> parameter is used for setting checked state.</p>\r\n\r\n");
        __builder.OpenComponent<CheckBox>(10);
        __builder.AddAttribute(11, "IsChecked", true);
        __builder.CloseComponent();
        __builder.AddMarkupContent(12, "\r\n\r\n");
        __builder.AddMarkupContent(13, "<h1>RadioButton</h1>\r\n\r\n");
        __builder.OpenComponent<RadioButton<string>>(14);
        // Both radios share Name "Choice" and the same field. Choosing one, for example "Second",
        // overwrites the field, and the re-render passes "Second" to both as Input.
        __builder.AddAttribute(15, "Name", "Choice");
        __builder.AddAttribute(16, "Value", "First");
        __builder.AddAttribute(17, "Input", _selectedValue);
        // The callback only assigns the field. The page's re-render is what pushes the new value
        // back into both radios.
        __builder.AddAttribute(18, "InputChanged", EventCallback.Factory.Create<string>(this, ((string __value) =>
        {
            _selectedValue = __value;
        })));
        __builder.AddAttribute(19, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(20, "Item 1");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(21, "\r\n");
        __builder.OpenComponent<RadioButton<string>>(22);
        __builder.AddAttribute(23, "Name", "Choice");
        __builder.AddAttribute(24, "Value", "Second");
        __builder.AddAttribute(25, "Input", _selectedValue);
        __builder.AddAttribute(26, "InputChanged", EventCallback.Factory.Create<string>(this, ((string __value) =>
        {
            _selectedValue = __value;
        })));
        __builder.AddAttribute(27, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(28, "Item 2");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(29, "\r\n\r\n");
        __builder.OpenElement(30, "p");
        __builder.AddContent(31, "Selected is: ");
        // The current choice is added as encoded text and is refreshed on each re-render after a
        // radio changes.
        __builder.AddContent(32, _selectedValue);
        __builder.CloseElement();
        __builder.AddMarkupContent(33, "\r\n\r\n");
        __builder.OpenComponent<PeltaTra.UI.Blazor.Demo.Components.Heading>(34);
        __builder.AddAttribute(35, "Title", "Toggle");
        __builder.AddAttribute(36, "LinkTitle", "Reference");
        __builder.AddAttribute(37, "LinkUrl", "http://help.vendor.example/en-us/Topic/Library/Blazor/Components/Toggle");
        __builder.CloseComponent();
        __builder.AddMarkupContent(38, "\r\n\r\n");
        __builder.OpenComponent<Toggle>(39);
        // IsChecked and IsCheckedChanged form a two-way pair: the Toggle reports each new state,
        // and the field feeds it back on the next render.
        __builder.AddAttribute(40, "IsChecked", _isToggleChecked);
        __builder.AddAttribute(41, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, ((bool __value) =>
        {
            _isToggleChecked = __value;
        })));
        __builder.CloseComponent();
        // The paragraph is emitted only while the field is true. Its fixed sequence number lets
        // the diff insert or remove just this block when the toggle changes.
        if (_isToggleChecked)
        {
            __builder.AddMarkupContent(42, "<p>Toggle is checked!</p>");
        }
    }
}
