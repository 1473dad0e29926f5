using Common.Attributes;
namespace Common.Enums.EntityEnums;

/// <summary>
/// Store Enum important extension methods/functions on Enum types, mostly based around Attributes and Images.
/// </summary>
public static class BackEnumExtensions
{

    /// <summary>
    /// Returns null when the member has no ImageAttribute. Single() throws if more than one is
    /// present. The value returned is the attribute's CssClassName.
    /// </summary>
    public static string? GetImagePath(this BackSymbolEnum resourceRealizationsStatusEnum)
    {
        // GetField(ToString()) returns null for a value that is not a named member, such as
        // combined or undefined numbers, and the next line then throws.
        var fieldInfo = resourceRealizationsStatusEnum.GetType().GetField(resourceRealizationsStatusEnum.ToString());
        var descriptionAttributes = fieldInfo.GetCustomAttributes(typeof(ImageAttribute), false);

        if (descriptionAttributes.Any())
        {
            var attribute = (ImageAttribute)descriptionAttributes.Single();
            return attribute.CssClassName;
        }

        return null;

    }
}
