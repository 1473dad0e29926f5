/*
 * Declares reading and updating landmark object settings, where the update returns a bool.
 */
using DomainServices.Dto.Administration.LandmarkObjects;

namespace DomainServices.Interfaces.Administration.ObjectManagement
{
    public interface ILandmarkObjectSettingsService
    {
        Task<LandmarkObjectSettingsDto> GetSettings();

        Task<bool> UpdateSettings(LandmarkObjectSettingsDto settings);
    }
}
