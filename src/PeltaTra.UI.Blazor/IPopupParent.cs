using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// An element whose right-clicks open the cascaded PopupMenu.
/// </summary>
internal interface IPopupParent
{
    ElementReference ElementReference { get; }
}
