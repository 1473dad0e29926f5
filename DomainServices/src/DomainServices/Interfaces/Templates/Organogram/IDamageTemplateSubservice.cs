namespace DomainServices.Interfaces.Templates.Organogram;

public interface IDamageTemplateSubservice : IOrganogramComponentTemplateSubservice
{
}
