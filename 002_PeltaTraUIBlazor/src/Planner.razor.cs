using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

public partial class Planner : ComponentBase
{
    [Parameter]
    public int? Month { get; set; }
    [Parameter]
    public int? Year { get; set; }
    [Parameter]
    public DateOnly? SelectedDate { get; set; }

    private DateOnly? _selectedDate;

    /// <summary>
    /// Always the first of the displayed month.
    /// </summary>
    public DateOnly Date => new DateOnly(_year, _month, 1);

    /// <summary>
    /// Month and Year override SelectedDate, which overrides today.
    /// </summary>
    protected override void OnInitialized() {
        _month = Month ?? SelectedDate?.Month ?? DateTime.Today.Month;
        _year = Year ?? SelectedDate?.Year ?? DateTime.Today.Year;
        _selectedDate = SelectedDate;
        base.OnInitialized();
    }

    protected void HandleNextClick() {
        
    }

    protected void HandlePreviousClick() {

    }

    private int _year;
    private int _month;


    /// <summary>
    /// Rerenders the calendar so the day cells pick up the new selection.
    /// </summary>
    public void ChangeSelectedDate(DateOnly? date) {
        _selectedDate = date;
        StateHasChanged();
    }
}
