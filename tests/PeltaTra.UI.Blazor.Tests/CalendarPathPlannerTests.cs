using System.Globalization;
using AngleSharp.Dom;
using PeltaTra.UI.Blazor.Demo.Pages;

namespace PeltaTra.UI.Blazor.Tests;

public class CalendarPathPlannerTests : DemoTestContext
{
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);

    private static string MonthYear(int month, int year)
        => $"{CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[month - 1]} {year}";

    private static IElement Day(IElement calendar, int day)
        => calendar.QuerySelectorAll(".Day:not(.outsideMonth)").Single(d => d.TextContent == day.ToString());

    private static string[] PickerTexts(IRenderedComponent<DatePickerPage> cut)
        => cut.FindAll("input.InplaceInput").Select(i => i.GetAttribute("value")).ToArray();

    // A day picked in the standalone calendar shows in the text and in both pickers.
    [Fact]
    public void DatePicker_page_day_picked_in_calendar_shows_everywhere()
    {
        var cut = Render<DatePickerPage>();
        var date = new DateOnly(Today.Year, Today.Month, Today.Day == 15 ? 16 : 15);

        Day(cut.Find(".DateSelector"), date.Day).Click();

        Assert.Contains($"Date selected is: {date}", cut.Markup);
        Assert.Equal(new[] { date.ToString(), date.ToString() }, PickerTexts(cut));
        Assert.Equal(date.Day.ToString(), cut.Find(".DateSelector .selectedDay").TextContent);
    }

    // The picker's button opens its panel; a day or Today chosen there closes it.
    [Fact]
    public void DatePicker_panel_opens_on_button_and_closes_on_day_or_Today()
    {
        var cut = Render<DatePickerPage>();
        var date = new DateOnly(Today.Year, Today.Month, Today.Day == 15 ? 16 : 15);

        cut.FindAll(".DatePicker > button")[0].MouseDown();
        Day(cut.Find(".DatePicker .DateSelector"), date.Day).Click();
        Assert.Empty(cut.FindAll(".DatePicker .DropPanel"));
        Assert.Contains($"Date selected is: {date}", cut.Markup);

        cut.FindAll(".DatePicker > button")[1].MouseDown();
        cut.Find(".DatePicker .Buttons button").Click();

        Assert.Empty(cut.FindAll(".DatePicker .DropPanel"));
        Assert.Contains($"Date selected is: {Today}", cut.Markup);
        Assert.Equal(new[] { Today.ToString(), Today.ToString() }, PickerTexts(cut));
    }

    // A date typed key by key stays as typed, and once whole it shows in all three controls.
    [Fact]
    public void DatePicker_date_typed_key_by_key_is_taken_when_whole()
    {
        var cut = Render<DatePickerPage>();
        var date = new DateOnly(Today.Year + 1, 3, 15);
        var text = date.ToString();

        for (int length = 1; length <= text.Length; length++)
        {
            cut.FindAll("input.InplaceInput")[0].Input(text[..length]);
            Assert.Equal(text[..length], PickerTexts(cut)[0]);
            if (length < text.Length)
                Assert.Contains($"Date selected is: {Today}", cut.Markup);
        }

        Assert.Contains($"Date selected is: {date}", cut.Markup);
        Assert.Equal(text, PickerTexts(cut)[1]);
        Assert.Equal(MonthYear(3, date.Year), cut.Find(".DateSelector header h2").TextContent);
        Assert.Equal("15", cut.Find(".DateSelector .selectedDay").TextContent);
    }

    // A valid typed date reaches the page, the other picker and the calendar (even in
    // another month); text that is no date changes nothing, and leaving the box shows the date.
    [Fact]
    public void DatePicker_typed_date_updates_the_others_and_invalid_text_is_ignored()
    {
        var cut = Render<DatePickerPage>();
        var date = new DateOnly(Today.Year + 1, Today.Month == 2 ? 3 : 2, 14);

        cut.FindAll("input.InplaceInput")[0].Input(date.ToString(CultureInfo.CurrentCulture));
        cut.FindAll("input.InplaceInput")[1].Input("no date");
        cut.FindAll("input.InplaceInput")[1].Change("no date");

        Assert.Contains($"Date selected is: {date}", cut.Markup);
        Assert.Equal(date.ToString(), PickerTexts(cut)[1]);
        Assert.Equal(MonthYear(date.Month, date.Year), cut.Find(".DateSelector header h2").TextContent);
        Assert.Equal("14", cut.Find(".DateSelector .selectedDay").TextContent);
    }

    // The calendar's next button wraps December to January of the next year, and the
    // previous button wraps back.
    [Fact]
    public void DateSelector_month_buttons_cross_the_year_boundary_both_ways()
    {
        var cut = Render<DatePickerPage>();
        IElement Header() => cut.Find(".DateSelector header");

        for (var month = Today.Month; month <= 12; month++)
            Header().QuerySelectorAll("button")[1].Click();
        Assert.Equal(MonthYear(1, Today.Year + 1), Header().QuerySelector("h2")!.TextContent);

        Header().QuerySelectorAll("button")[0].Click();
        Assert.Equal(MonthYear(12, Today.Year), Header().QuerySelector("h2")!.TextContent);
    }

    // A DatePicker shows a new Value its owner passes in.
    [Fact]
    public void DatePicker_follows_a_new_value_from_its_owner()
    {
        var cut = Render<DatePicker>(parameters => parameters.Add(p => p.Value, new DateOnly(2026, 3, 14)));

        cut.Render(parameters => parameters.Add(p => p.Value, new DateOnly(2027, 11, 2)));

        Assert.Equal(new DateOnly(2027, 11, 2).ToString(), cut.Find("input").GetAttribute("value"));
    }

    // The path shows as buttons; a node's V opens its children, choosing one closes the list.
    [Fact]
    public void PathControl_V_opens_the_node_children_and_choosing_closes_them()
    {
        var cut = Render<PathControlPage>();
        Assert.Equal(new[] { "Home", "V", "Products", "V", "Technology" },
            cut.FindAll(".PathControl > button").Select(b => b.TextContent));

        cut.FindAll("button.DropDown")[0].Click();
        Assert.Equal(new[] { "Products", "About" }, cut.FindAll(".DropDownItem").Select(i => i.TextContent));
        cut.FindAll(".DropDownItem")[1].Click();

        Assert.Empty(cut.FindAll(".DropDownItem"));
    }

    // A V opens only its own node's list (closing another one), a second press closes it.
    [Fact]
    public void PathControl_V_toggles_only_its_own_list()
    {
        var cut = Render<PathControlPage>();

        cut.FindAll("button.DropDown")[0].Click();
        cut.FindAll("button.DropDown")[1].Click();
        Assert.Equal(new[] { "Furniture", "Food", "Technology" }, cut.FindAll(".DropDownItem").Select(i => i.TextContent));
        cut.FindAll("button.DropDown")[1].Click();

        Assert.Empty(cut.FindAll(".DropDownItem"));
    }

    // The month grid with week day names; previous/next change the month; a click selects a day.
    [Fact]
    public void Planner_page_shows_month_changes_it_and_selects_a_day()
    {
        var cut = Render<PlannerPage>();
        IElement PlannerDay(int day) => cut.FindAll(".PlannerDay.active").Single(d => d.QuerySelector(".Day")!.TextContent == day.ToString());

        Assert.Equal(MonthYear(Today.Month, Today.Year), cut.Find(".Planner header h2").TextContent);
        Assert.Equal(CultureInfo.CurrentUICulture.DateTimeFormat.DayNames, cut.FindAll(".WeekDay").Select(d => d.TextContent));
        Assert.Equal(42, cut.FindAll(".PlannerDay").Count);
        cut.FindAll(".Planner header button")[1].Click();
        var next = Today.AddMonths(1);
        Assert.Equal(MonthYear(next.Month, next.Year), cut.Find(".Planner header h2").TextContent);
        cut.FindAll(".Planner header button")[0].Click();
        Assert.Equal(MonthYear(Today.Month, Today.Year), cut.Find(".Planner header h2").TextContent);

        PlannerDay(15).Click();
        PlannerDay(16).Click();

        Assert.Equal("16", cut.Find(".PlannerDay.selected .Day").TextContent);
    }

    // Next wraps December to January of the next year, previous wraps back.
    [Fact]
    public void Planner_month_wraps_across_the_year_both_ways()
    {
        var cut = Render<Planner>(parameters => parameters.Add(p => p.Month, 12).Add(p => p.Year, 2026));

        cut.FindAll("header button")[1].Click();
        Assert.Equal(MonthYear(1, 2027), cut.Find("header h2").TextContent);
        Assert.Equal(31, cut.FindAll(".PlannerDay.active").Count);

        cut.FindAll("header button")[0].Click();
        Assert.Equal(MonthYear(12, 2026), cut.Find("header h2").TextContent);
    }
}
