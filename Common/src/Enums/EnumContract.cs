/*
 * Wraps an enum value with its name and translation key, and the derived form adds a CSS class
 * taken from the value. The static Get factories turn a null nullable value into a null contract
 * instead of throwing.
 */
namespace Common.Enums;

public class EnumContract<T> where T : struct, System.Enum
{
    public string Name { get; set; }

    public string TranslationKey { get; set; }

    public T Value { get; set; }

    /// <summary>
    /// Leaves all three properties at their defaults, so Value is the enum's zero value until it is
    /// assigned.
    /// </summary>
    public EnumContract()
    {
    }
    

    public EnumContract(T enumValue)
    {
        Value = enumValue;
        Name = enumValue.ToString();
        TranslationKey = enumValue.GetTranslationKey();
    }


    public static EnumContract<T> Get(T? enumValue)
    {
        return enumValue.HasValue ? new EnumContract<T>(enumValue.Value) : null;
    }

    /// <summary>
    /// Lets a bare enum value stand where a contract is expected; same as the constructor.
    /// </summary>
    public static implicit operator EnumContract<T>(T enumValue) => new EnumContract<T>(enumValue);
}

public class EnumImageContract<T> : EnumContract<T> where T : struct, System.Enum
{
    public string CssClassName { get; set; }


    public EnumImageContract(T enumValue) : base(enumValue)
    {
        CssClassName = enumValue.GetClassImage();
    }


    /// <summary>
    /// Hides the base Get with new, so a call made through EnumContract&lt;T&gt; still builds the
    /// plain contract without a CSS class.
    /// </summary>
    public new static EnumImageContract<T> Get(T? enumValue)
    {
        return enumValue.HasValue ? new EnumImageContract<T>(enumValue.Value) : null;
    }

    public EnumImageContract()
    {
    }
}
