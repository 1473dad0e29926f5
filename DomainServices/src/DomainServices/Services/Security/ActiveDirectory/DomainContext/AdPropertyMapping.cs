namespace DomainServices.Services.Security.ActiveDirectory.DomainContext;

/// <summary>
/// Вказується відповістність полю об'єкту Active Directory
/// </summary>
public class AdPropertyMapping : Attribute
{
    /// <summary>
    /// Атрибут об'єкту Active Directory
    /// </summary>
    public string PropertyName { get; private set; }

    /// <summary>
    /// The name must be a directory attribute name, as used in LDAP filters and PropertiesToLoad.
    /// </summary>
    public AdPropertyMapping(string propertyName)
    {
        PropertyName = propertyName;
    }
}
