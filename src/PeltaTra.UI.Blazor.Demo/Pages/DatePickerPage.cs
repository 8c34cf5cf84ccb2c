/*
 * Demonstrates three date controls that all read and write one nullable date field, which starts
 * at today's local date. Each control's change callback assigns that field. Because the callbacks
 * are created with the page as receiver, the page re-renders afterwards, and every control and the
 * text line then show the new value.
 */
using System;
using PeltaTra.UI.Blazor.Demo.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
    [Route("/DatePicker")]
    public class DatePickerPage : ComponentBase
    {
        /// <summary>
        /// Null means no date is selected. DateTime.Today drops the time of day before the
        /// conversion.
        /// </summary>
        DateOnly? _selectedDate = DateOnly.FromDateTime(DateTime.Today);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Heading>(0);
            builder.AddAttribute(1, "Title", "DatePicker");
            builder.AddAttribute(2, "LinkTitle", "Reference");
            builder.AddAttribute(3, "LinkUrl", "https://help.peltatra.net/en-us/Topic/Library/Blazor/Components/DatePicker");
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.AddMarkupContent(5, "<h2>Binding</h2>\r\n");
            builder.AddMarkupContent(6, "<p>Selected date can be bind via <code class=\"parameter\">Value</code> parameter.</p>\r\n\r\n");

            builder.OpenComponent<DatePicker>(7);
            builder.AddAttribute(8, "Value", _selectedDate);
            // Without this callback, the picker's choice would not reach the field, and the next
            // render would pass the old value back.
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => _selectedDate = value));
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\r\n\r\n");

            builder.OpenElement(11, "p");
            builder.AddContent(12, "Date selected is: ");
            // A null date renders as empty text, leaving just the label.
            builder.AddContent(13, _selectedDate);
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n\r\n");

            builder.AddMarkupContent(15, "<h2>Custom drop-down icon</h2>\r\n");
            builder.AddMarkupContent(16, "<p>Drop down arrow can be set to a custom image by using <code class=\"parameter\">DropDownButtonTemplate</code>.</p>\r\n\r\n");

            builder.OpenComponent<DatePicker>(17);
            builder.AddAttribute(18, "Value", _selectedDate);
            builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => _selectedDate = value));
            // The fragment replaces the drop-down arrow with an image at a relative path, sized 16
            // by 16 pixels.
            builder.AddAttribute(20, "DropDownButtonContent", (RenderFragment)(content =>
                content.AddMarkupContent(21, "<img src=\"images/calendar.svg\" height=\"16\" width=\"16\">")));
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\r\n\r\n");

            builder.AddMarkupContent(23, "<h2>DateSelector</h2>\r\n");
            builder.AddMarkupContent(24, "<p>Calendar part of DatePicker can be also used as a standalone component</p>\r\n\r\n");

            builder.OpenComponent<DateSelector>(25);
            builder.AddAttribute(26, "SelectedDate", _selectedDate);
            // The standalone selector uses SelectedDate and SelectedDateChanged instead of Value
            // and ValueChanged, but it shares the same field.
            builder.AddAttribute(27, "SelectedDateChanged", EventCallback.Factory.Create<DateOnly?>(this, value => _selectedDate = value));
            builder.CloseComponent();
        }
    }
}
