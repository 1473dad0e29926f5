namespace DomainServices.Interfaces.Templates.Organogram;

public interface IEnforcementContactsTemplateSubservice : IOrganogramComponentTemplateSubservice
{
}
