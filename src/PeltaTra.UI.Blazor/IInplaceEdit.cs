namespace PeltaTra.UI.Blazor;

/// <summary>
/// An editor hosted by an inplace parent, which reads its value when editing ends.
/// </summary>
public interface IInplaceEdit
{
    object GetValue();
}

public interface IInplaceEdit<T> : IInplaceEdit
{
    Task SetValue(T value);
}
