/*
 * Shows one month as a calendar grid and reports the date a user clicks. _month and _year hold the
 * month in view. They start at the selected date's month or today's, move with the header arrows,
 * and jump to any date that is clicked or newly passed in. Each render draws a header with the
 * culture's month name, a row of weekday initials starting on Sunday, and a fixed six-by-seven
 * grid that begins on the Sunday on or before the first of the month. A click on a day stores it,
 * moves the view to its month, and raises SelectedDateChanged and then OnSelect.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;

namespace PeltaTra.UI.Blazor;

public partial class DateSelector : ComponentBase
{
    /// <summary>
    /// Marks this component's own elements, including those inside its SVG markup, for its scoped
    /// stylesheet rules.
    /// </summary>
    private const string ScopeAttribute = "b-4jcimh1qdn";

    /// <summary>
    /// Month in view, 1 to 12, together with its year; once the user navigates, these no longer
    /// follow the selected date.
    /// </summary>
    private int _month;
    private int _year;
    /// <summary>
    /// The last date seen, either from the SelectedDate parameter or from a click; OnParametersSet
    /// compares against it to tell a new date from an unchanged one.
    /// </summary>
    private DateOnly? _selectedDate;

    [Parameter] public EventCallback<DateOnly?> OnSelect { get; set; }

    [Parameter] public DateOnly? SelectedDate { get; set; }
    [Parameter] public EventCallback<DateOnly?> SelectedDateChanged { get; set; }

    /// <summary>
    /// Day-of-week number of the first of the month, with Sunday as 0. It is also the count of
    /// leading days from the previous month: a month starting on Wednesday gives 3.
    /// </summary>
    private int FirstDay => (int)new DateOnly(_year, _month, 1).DayOfWeek;

    private DateOnly SelectedOrToday => SelectedDate ?? DateOnly.FromDateTime(DateTime.Today);

    /// <summary>
    /// First cell of the grid. Stepping back FirstDay days lands on a Sunday, but for January of
    /// year 1 that step would go before DateOnly.MinValue, so the grid starts on the first itself.
    /// </summary>
    private DateOnly StartingDay
    {
        get
        {
            if (_year > 1 || _month > 1)
                return new DateOnly(_year, _month, 1).AddDays(-FirstDay);
            return new DateOnly(_year, _month, 1);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "DateSelector");
        // Mouse-downs anywhere in the calendar have their default prevented, so the focused
        // element keeps focus, and they do not bubble to ancestors.
        builder.AddEventPreventDefaultAttribute(2, "onmousedown", true);
        builder.AddEventStopPropagationAttribute(3, "onmousedown", true);
        builder.AddAttribute(4, ScopeAttribute);

        // Month and weekday names come from the rendering thread's CurrentUICulture, not its
        // CurrentCulture.
        CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

        builder.OpenElement(5, "header");
        builder.AddAttribute(6, ScopeAttribute);
        builder.OpenElement(7, "h2");
        builder.AddAttribute(8, ScopeAttribute);
        // MonthNames is zero-based, so _month 1 reads entry 0.
        builder.AddContent(9, culture.DateTimeFormat.MonthNames[_month - 1]);
        builder.AddContent(10, " ");
        builder.AddContent(11, _year);
        builder.CloseElement();

        builder.AddMarkupContent(12, "\r\n        ");

        builder.OpenElement(13, "button");
        // The arrow buttons only change _month and _year; the event callback then re-renders the
        // grid for the new month.
        builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlePreviousClick));
        builder.AddAttribute(15, ScopeAttribute);
        builder.AddMarkupContent(16, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" b-4jcimh1qdn><path d=\"M23.9999 44C23.3096 44 22.7499 43.4404 22.7499 42.75V10.3041L10.1413 23.1264C9.65725 23.6187 8.86582 23.6253 8.37358 23.1413C7.88134 22.6572 7.87468 21.8658 8.35872 21.3736L23.0969 6.38563C23.1056 6.37656 23.1145 6.36759 23.1235 6.35872C23.3389 6.14696 23.6115 6.02911 23.8906 6.00476C23.9709 5.99775 24.0518 5.99848 24.132 6.00696C24.4032 6.03557 24.667 6.15267 24.8765 6.35872C24.8904 6.37242 24.9039 6.38611 24.917 6.39982L39.6413 21.3736C40.1253 21.8658 40.1187 22.6572 39.6264 23.1413C39.1342 23.6253 38.3427 23.6187 37.8587 23.1264L25.2499 10.304V42.75C25.2499 43.4404 24.6903 44 23.9999 44Z\" fill=\"#212121\" b-4jcimh1qdn></path></svg>");
        builder.CloseElement();

        builder.AddMarkupContent(17, "\r\n        ");

        builder.OpenElement(18, "button");
        builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleNextClick));
        builder.AddAttribute(20, ScopeAttribute);
        builder.AddMarkupContent(21, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 48 48\" b-4jcimh1qdn><path d=\"M25.25 5.25C25.25 4.55964 24.6904 4 24 4C23.3096 4 22.75 4.55964 22.75 5.25V37.696L10.1413 24.8736C9.65724 24.3813 8.86582 24.3747 8.37358 24.8587C7.88134 25.3428 7.87468 26.1342 8.35872 26.6264L23.1087 41.6264C23.3437 41.8654 23.6648 42 24 42C24.3352 42 24.6563 41.8654 24.8913 41.6264L39.6413 26.6264C40.1253 26.1342 40.1187 25.3428 39.6264 24.8587C39.1342 24.3747 38.3428 24.3813 37.8587 24.8736L25.25 37.696V5.25Z\" fill=\"#212121\" b-4jcimh1qdn></path></svg>");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(22, "\r\n    ");

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "WeekDays");
        builder.AddAttribute(25, ScopeAttribute);
        // DayNames starts at Sunday, the same order as DayOfWeek and StartingDay, so the column
        // headers line up with the grid; each header shows only the name's first letter.
        for (int dayIndex = 0; dayIndex < 7; dayIndex++)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "WeekDay");
            builder.AddAttribute(28, ScopeAttribute);
            string dayInitial = culture.DateTimeFormat.DayNames[dayIndex].Substring(0, 1);
            builder.AddContent(29, dayInitial);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(30, "\r\n    ");

        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "MonthDays");
        builder.AddAttribute(33, ScopeAttribute);
        DateOnly day = StartingDay;
        // Six rows of seven always suffice: at most six leading days plus thirty-one days is 37
        // cells, within the 42 shown, and the remaining cells run into the next month.
        for (int week = 0; week < 6; week++)
        {
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "Week");
            // A day click bubbles to its week row, so both the day's handler and HandleWeekClick
            // receive the same click.
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleWeekClick));
            builder.AddAttribute(37, ScopeAttribute);
            for (int weekDay = 0; weekDay < 7; weekDay++)
            {
                // A separate local per cell is captured by the lambda; capturing day itself would
                // give every handler the value day holds after the loops end.
                DateOnly clickDay = day;
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", GetDayCssClass(clickDay));
                builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await SelectDayAsync(clickDay)));
                builder.AddAttribute(41, ScopeAttribute);
                // Days for which IsToday returns true wrap the number in a span with class Today;
                // other days render the bare number.
                if (day.IsToday())
                {
                    builder.OpenElement(42, "span");
                    builder.AddAttribute(43, "class", "Today");
                    builder.AddAttribute(44, ScopeAttribute);
                    builder.AddContent(45, day.Day);
                    builder.CloseElement();
                }
                else
                {
                    builder.AddContent(46, day.Day);
                }
                builder.CloseElement();
                day = day.AddDays(1);
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    private bool EqualMonth(DateOnly date, int month, int year) 
        => date.Month == month && date.Year == year;

    /// <summary>
    /// Classes accumulate, so a selected day in the next month yields "Day outsideMonth
    /// selectedDay". The selection test reads the SelectedDate parameter, so a click shows as
    /// selected only once the owner passes the date back; a null SelectedDate matches no day.
    /// </summary>
    public string GetDayCssClass(DateOnly day)
    {
        string cssClass = "Day";
        if (EqualMonth(day, _month, _year) is false)
        {
            cssClass += " outsideMonth";
        }
        if (day == SelectedDate)
        {
            cssClass += " selectedDay";
        }
        return cssClass;
    }

    protected void HandleNextClick()
    {
        // Past December the view wraps to January of the next year: month 12 of year Y becomes
        // month 1 of Y+1.
        _month++;

        if (_month > 12)
        {
            _month = 1;
            _year++;
        }
    }
    
    protected void HandlePreviousClick()
    {
        // Before January the view wraps to December of the previous year.
        _month--;

        if (_month < 1)
        {
            _month = 12;
            _year--;
        }
    }

    protected void HandleWeekClick()
    {
        // Only writes a fixed line to the console and changes no state.
        Console.WriteLine("Week click");
    }

    /// <summary>
    /// The stored date is updated before the callbacks, so when the owner passes the same date
    /// back, OnParametersSet finds it unchanged. SelectedDateChanged is awaited before OnSelect, so
    /// an owner reacting to OnSelect already holds the new value.
    /// </summary>
    public async Task SelectDayAsync(DateOnly selectedDate)
    {
        _selectedDate = selectedDate;
        if (_selectedDate is not null)
        {
            _month = _selectedDate.Value.Month;
            _year = _selectedDate.Value.Year;
        }
        
        await SelectedDateChanged.InvokeAsync(_selectedDate);
        await OnSelect.InvokeAsync(_selectedDate);
        StateHasChanged();
    }
    

    /// <summary>
    /// A new date from the owner moves the calendar to its month, so the selection stays in view.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Only a date that differs from the last one seen moves the view, so owner re-renders with
        // the same date do not undo arrow navigation. A change to null keeps the current month in
        // view.
        if (SelectedDate != _selectedDate)
        {
            _selectedDate = SelectedDate;
            if (_selectedDate is not null)
            {
                _month = _selectedDate.Value.Month;
                _year = _selectedDate.Value.Year;
            }
        }
        base.OnParametersSet();
    }

    protected override void OnInitialized()
    {
        // Runs before the first OnParametersSet; setting _selectedDate here makes that first
        // comparison see no change. With no date, the view opens on today's month.
        _selectedDate = SelectedDate;
        _month = SelectedOrToday.Month;
        _year = SelectedOrToday.Year;
        base.OnInitialized();
    }
}
