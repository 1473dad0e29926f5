namespace MiviZo.Controllers;

/// <summary>
/// Wraps a single value, so an action answers with a JSON object ({"value": ...}) rather than a
/// bare value.
/// </summary>
public class ValueWrapper<T>
{
    public ValueWrapper(T value)
    {
        Value = value;
    }

    public T Value { get; }
}
