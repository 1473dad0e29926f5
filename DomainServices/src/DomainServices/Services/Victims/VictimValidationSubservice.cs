/*
 * Checks a victim input contract against stored data for one mission before it is accepted. The
 * first failed check throws a ValidationErrorException naming the offending member and a
 * translated message key. ValidateInputContract requires a non-null contract and an existing
 * mission, then checks each optional reference only when it is set: triage collection point,
 * sector, hospital, transport resource and doctor resource. It ends by rejecting a victim number
 * already held by another live victim of the mission. Checks run in a fixed order, so only the
 * first problem is reported.
 */
using Common;
using Common.Exceptions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Victims;
using Framework.DataAccess.DataContext.Repositories;
using RestSharp.Extensions;

namespace DomainServices.Services.Victims
{
	internal class VictimValidationSubservice : Interfaces.Victims.IVictimValidationSubservice
    {
        /// <summary>
        /// The repositories are only queried with GetFirstOrDefault here, and none is written to.
        /// </summary>
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IRepository<VictimTriageLocation> victimTriageLocationRepository;
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<User> userRepository;
        private readonly IRepository<Victim> victimRepository;

        public VictimValidationSubservice(
            IRepository<Mission> missionRepository,
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<VictimTriageLocation> victimTriageLocationRepository,
            IRepository<LandmarkObject> landmarkObjectRepository,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<User> userRepository,
            IRepository<Victim> victimRepository)
        {
            this.missionRepository = missionRepository;
            this.organogramAreaRepository = organogramAreaRepository;
            this.victimTriageLocationRepository = victimTriageLocationRepository;
            this.landmarkObjectRepository = landmarkObjectRepository;
            this.missionResourceRepository = missionResourceRepository;
            this.userRepository = userRepository;
            this.victimRepository = victimRepository;
        }

        public void ValidateInputContract(VictimInputContract inputContract, Guid missionId)
        {
            if (inputContract == null)
            {
                throw new ArgumentNullException("inputContract");
            }

            // The mission is matched on id alone, with no DeleteDate condition.
            var mission = missionRepository.GetFirstOrDefault(m => m.Id == missionId);
            if (mission == null)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = "missionId",
                    ClientMessage = new TranslatedClientMessage("VictimForm_InvalidMissionId")
                });
            }


            // The triage location is matched on id only, so a location from any mission passes
            // this check.
            if (inputContract.CollectionPointTriageId != null)
            {
                var triageLocation =
                    victimTriageLocationRepository.GetFirstOrDefault(p => p.Id == inputContract.CollectionPointTriageId.Value);
                if (triageLocation == null)
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = "CollectionPointTriageId",
                        ClientMessage = new TranslatedClientMessage("VictimForm_InvalidTriageCollectionPointId")
                    });
                }
            }

            // This throws if either condition holds: the sector id is not an undeleted Sector area
            // of this mission, or the mission has no Command area at all. For example, a valid
            // sector in a mission without a Command area still fails. The Command lookup applies
            // no DeleteDate filter.
            if (inputContract.SectorId != null && (null == organogramAreaRepository.GetFirstOrDefault(a => a.Id == inputContract.SectorId.Value && a.Type == OrganogramAreaTypeEnum.Sector && a.DeleteDate == null && a.MissionId == missionId) || null == organogramAreaRepository.GetFirstOrDefault(a => a.Type == OrganogramAreaTypeEnum.Command && a.MissionId == missionId)))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = "SectorId",
                    ClientMessage = new TranslatedClientMessage("VictimForm_CannotAssingSectorToVictim")
                });
            }

            // Any landmark object with this id is accepted, since neither its type nor its mission
            // is checked.
            if (inputContract.HospitalId != null)
            {
                var hospital =
                    landmarkObjectRepository.GetFirstOrDefault(h => h.Id == inputContract.HospitalId.Value);
                if (hospital == null)
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = "HospitalId",
                        ClientMessage = new TranslatedClientMessage("VictimForm_CannotAssignHospitalToVictim")
                    });
                }
            }

            // The transport resource must belong to this mission, be flagged as a transport
            // resource and not be deleted.
            if (inputContract.TransportResourceId != null && null == missionResourceRepository.GetFirstOrDefault(u => u.Id == inputContract.TransportResourceId.Value && u.IsTransportResource && u.MissionId == missionId && u.DeleteDate == null))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = "TransportResourceId",
                    ClientMessage = new TranslatedClientMessage("VictimForm_CannotAssignTransportResourceToVictim")
                });
            }

            // The doctor resource is checked only when IsDoctorNeeded is true. If IsDoctorNeeded
            // is false, a DoctorResourceId is not looked up at all.
            if (inputContract.IsDoctorNeeded && inputContract.DoctorResourceId != null && null == missionResourceRepository.GetFirstOrDefault(u => u.Id == inputContract.DoctorResourceId.Value && u.IsDoctorResource && u.MissionId == missionId && u.DeleteDate == null))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = "DoctorResourceId",
                    ClientMessage = new TranslatedClientMessage("VictimForm_CannotAssignDoctorResourceToVictim")
                });
            }

            // Uniqueness is checked only for a contract that is not deleted and that has both a
            // non-empty prefix and a number.
            if (inputContract.DeleteDate == null && inputContract.NumberPrefix.HasValue() && inputContract.Number != null)
            {
                // Excluding the contract's own Id lets an update keep its existing number. For
                // example, suppose victim X holds prefix A and number 5. Saving X again with A/5
                // passes, while a different live victim of the same mission using A/5 throws.
                // Deleted victims and victims of other missions never cause a clash.
                var victim = victimRepository.GetFirstOrDefault(x => x.Id != inputContract.Id && x.NumberPrefix == inputContract.NumberPrefix && x.Number == inputContract.Number.Value && x.MissionId == missionId && x.DeleteDate == null);
                if (victim != null)
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = "Number",
                        ClientMessage = new TranslatedClientMessage("VictimForm_NumberAlreadyExists")
                    });
                }

            }
        }
    }
}
