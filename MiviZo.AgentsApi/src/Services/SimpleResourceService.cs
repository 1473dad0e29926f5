/*
 * Offers the behaviour inherited from BaseResourceService under ISimpleResourceService and adds no
 * members of its own.
 */
using MiviZo.AgentsApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Interfaces.Resources;

namespace MiviZo.AgentsApi.Services
{
    public class SimpleResourceService : BaseResourceService, ISimpleResourceService
    {
        /// <summary>
        /// All six dependencies go straight to the base constructor. Unlike
        /// IgnisACPResourceService, this class adds no locking, transaction or mission takeover
        /// around the inherited updates.
        /// </summary>
        public SimpleResourceService(IResourceGPSPositionSubservice resourceGPSPositionSubservice,
            IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
            IResourceFMSSubservice resourceFMSSubservice,
            IResourcePositionSubservice resourcePositionSubservice,
            IMissionResourceMarkerSubservice missionResourceMarkerSubservice,
            IRepository<MissionResource> missionResourceRepository) :
            base(resourceGPSPositionSubservice, resourceDeviceReadingSubservice, resourceFMSSubservice,
                resourcePositionSubservice, missionResourceMarkerSubservice, missionResourceRepository)
        {

        }
    }
}
