/*
 * Demonstrates a dialog whose open state lives in the page's IsOpen field. The button handler sets
 * the field to true, and the re-render that follows passes it to the dialog. When the dialog
 * reports a change through IsOpenChanged, the field is updated. This keeps the page and the dialog
 * in step, so a later click can reopen the dialog.
 */
using PeltaTra.UI.Blazor.Demo.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    [Route("/Dialog")]
    public class DialogPage : ComponentBase
    {
        /// <summary>
        /// False at start, so the dialog is closed when the page first renders.
        /// </summary>
        private bool IsOpen;

        /// <summary>
        /// No StateHasChanged call is needed here. The callback is created with the page as
        /// receiver, so Blazor re-renders the page after this handler returns.
        /// </summary>
        private void HandleButtonClick()
        {
            IsOpen = true;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Title", "Dialog");
            builder.AddAttribute(2, "LinkTitle", "Reference");
            builder.AddAttribute(3, "LinkUrl", "https://help.peltatra.net/en-us/Topic/Library/Blazor/Components/Dialog");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.AddMarkupContent(5, "<h2>Simple dialog</h2>\r\n");
            builder.AddMarkupContent(6, "<p>Dialog can be set open or closed by <code class=\"parameter\">IsOpen</code> parameter.</p>\r\n\r\n");

            builder.OpenComponent<Dialog>(7);
            builder.AddAttribute(8, "Title", "Dialog");
            // Flags enum: both Ok and Cancel are shown.
            builder.AddAttribute(9, "Buttons", DialogButton.Ok | DialogButton.Cancel);
            // Marks Ok as the primary button among those listed in Buttons.
            builder.AddAttribute(10, "PrimaryButton", DialogButton.Ok);
            builder.AddAttribute(11, "IsOpen", IsOpen);
            // Writing the dialog's reported state back keeps IsOpen matching what the dialog
            // shows. A later click then turns it from false to true again.
            builder.AddAttribute(12, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
            // The template receives a string as context and renders it in a span after an inline
            // 16-pixel icon.
            builder.AddAttribute(13, "TitleTemplate", (RenderFragment<string>)(context => title =>
            {
                title.AddMarkupContent(14, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" fill=\"none\"><path d=\"M11.4999 19V27.75C11.4999 27.9238 11.4637 28.0956 11.3935 28.2546L8.63779 34.5H39.3621L36.6063 28.2546C36.5362 28.0956 36.4999 27.9238 36.4999 27.75V19C36.4999 12.0964 30.9035 6.5 23.9999 6.5C17.0964 6.5 11.4999 12.0964 11.4999 19ZM18 37H8.25422C6.62858 37 5.53945 35.329 6.19571 33.8417L8.99992 27.4865V19C8.99992 10.7157 15.7157 4 23.9999 4C32.2842 4 38.9999 10.7157 38.9999 19V27.4865L41.8042 33.8417C42.4605 35.329 41.3713 37 39.7457 37H30V38C30 41.3137 27.3137 44 24 44C20.6863 44 18 41.3137 18 38V37ZM27.5 37H20.5V38C20.5 39.933 22.067 41.5 24 41.5C25.933 41.5 27.5 39.933 27.5 38V37Z\" fill=\"#212121\"></path></svg>\r\n        ");
                title.OpenElement(15, "span");
                title.AddContent(16, context);
                title.CloseElement();
            }));
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(18, "\r\n        dialog content\r\n    ")));
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\r\n\r\n");

            builder.OpenComponent<Button>(20);
            builder.AddAttribute(21, "OnClick", EventCallback.Factory.Create(this, HandleButtonClick));
            builder.AddAttribute(22, "ChildContent", (RenderFragment)(content => content.AddContent(23, "Open dialog")));
            builder.CloseComponent();
            builder.AddMarkupContent(24, "\r\n\r\n");

            builder.AddMarkupContent(25, "<p>\r\n    Title can be customised with <code class=\"parameter\">TitleTemplate</code> parameter. <code class=\"parameter\">Buttons</code> parameter\r\n    can be used to specify array of buttons to be visible. After a button is pressed <code class=\"parameter\">OnButtonClick</code> event can be listened.\r\n</p>");
        }
    }
}
