using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor
{
    public partial class WeekDays : ComponentBase
    {
    }

}
