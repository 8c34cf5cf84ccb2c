/*
 * Enumerations shared by the controls. The first namespace holds general ones and the second holds
 * Blazor-specific ones. Most are plain choices whose first member is the value of an unset
 * parameter; for example, an unset SpinTextBox.ButtonsOrientation is Horizontal.
 */
namespace PeltaTra.UI
{
    public enum BorderStyle { Regular, None }

    public enum DialogSize { Small, Medium, Large }

    public enum GridLines { None, Horizontal, Both }

    public enum Orientation { Horizontal, Vertical }
}

namespace PeltaTra.UI.Blazor
{
    public enum AnchorLocation { Bottom, Left }

    public enum ButtonStyle { Regular, Outlined, Filled, Subtle }

    public enum ButtonType { Button, Submit }

    /// <summary>
    /// Bit flags, so a dialog can show any set of its buttons.
    /// </summary>
    [Flags]
    public enum DialogButton { Apply = 1, Ok = 2, Cancel = 4, Close = 8, Yes = 16, No = 32 }

    public enum DetailsVisibility { Hidden, Visible, SelectedOnly }

    public enum HorizontalAlignment { Left, Right }

    public enum IconPanelIcon { Info, Danger }

    public enum Indentation { None, Full }

    public enum InteractionEffect { None, Darken, Lighten, Saturate, Desaturate }

    public enum ProgressBarBarStyle { Blocks, Marquee }

    public enum ProgressBarBorderStyle { None, Regular, Raised, Sunken }

    public enum SortDirection { Ascending, Descending }

    /// <summary>
    /// Start places the decrease button before the input and keeps only the increase button after
    /// it, as SpinTextBox renders it.
    /// </summary>
    public enum SpinButtonsOrientation { Horizontal, Vertical, Start }

    public enum TabsLocation { Top, Left }

    public enum TagShape { RoundRect, Rounded, Pill }
}
