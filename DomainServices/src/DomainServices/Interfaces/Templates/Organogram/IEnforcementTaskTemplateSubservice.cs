namespace DomainServices.Interfaces.Templates.Organogram;

public interface IEnforcementTaskTemplateSubservice : IOrganogramComponentTemplateSubservice
{
}
