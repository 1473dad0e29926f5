/*
 * Contract supplying task template files: an authorization template, a correction template, and a
 * correction overload taking date, object id, name, address, zip code and city as strings.
 */
using DomainServices.Contracts.ObjectManagement.Tasks;

namespace DomainServices.Interfaces.ObjectManagement.Tasks;

public interface ILandmarkObjectManagerTaskTemplateFileProviderService
{
    LandmarkObjectManagerTaskTemplateFileContract GetAuthorizationTemplateFile();
    LandmarkObjectManagerTaskTemplateFileContract GetCorrectionTemplateFile();
    LandmarkObjectManagerTaskTemplateFileContract GetCorrectionTemplateFile(string date, string objectId, string name, string address, string zipCode, string city);
}
