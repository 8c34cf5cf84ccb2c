namespace PeltaTra.UI.Blazor;

/// <summary>
/// The editing host, a grid cell in edit mode: its editor registers here, reports its focus and ends
/// editing on Enter or blur; true keeps the edited value.
/// </summary>
internal interface IInplaceParent
{
    IInplaceEdit InplaceEdit { get; set; }

    void StartEditing<T>(IInplaceEdit<T> editor);

    void EndEditing(bool accept);

    Task EndEditingAsync(bool accept);

    void SetEditorFocused(bool focused);
}
