/*
 * Adapts victim records between the REST contract shape and the domain layer for a single mission.
 * Writes go through FillVictimInputContract, which first resolves referenced triage location,
 * sector, hospital, doctor and transport resource and throws if any given reference is not found,
 * then copies the plain fields. Images are handled around that step with the inherited AddImage,
 * DownloadImage and DeleteImage helpers, and the finished contract is handed to IVictimService.
 * Reads build one query in GetVictimForRestApi with optional mission, id, external id and
 * active-mission filters, then map each entity through GetRestApiContract and attach its image
 * bytes. Deletes first check that the victim belongs to the mission and is not soft-deleted, then
 * delegate to the victim service.
 */
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Interfaces.Victims;
using DomainServices.Contracts.Common;
using System.Linq.Expressions;
using DomainServices.Contracts.Victims;
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.DocumentArchive.Files;
using Microsoft.Extensions.Configuration;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Contracts.Synchronization.Mission;

namespace MiviZo.RestApi.Services
{
    /// <summary>
    /// Uses the image helpers of its base class, which is built from the configuration and image
    /// file service passed to the constructor.
    /// </summary>
    public class VictimRestApiService : BaseImageFileServiceRestApiService, IVictimRestApiService
    {
        /// <summary>
        /// Read and existence checks on victims go through this repository, while every create,
        /// edit and delete goes through victimService.
        /// </summary>
        private readonly IRepository<Victim> victimRepository;
        private readonly IVictimService victimService;
        /// <summary>
        /// Looked up by Order to turn a TriageLocationNumber from the REST contract into a
        /// collection point id.
        /// </summary>
        private readonly IRepository<VictimTriageLocation> victimTriageLocationRepository;
        /// <summary>
        /// Hospital lookups for SetBuilding, limited to landmark objects whose type has the
        /// Hospital system type.
        /// </summary>
        private readonly IRepository<LandmarkObject> landmarkObjectReposiotry;
        /// <summary>
        /// Serves both doctor and transport resource lookups, told apart by the IsDoctorResource
        /// and IsTransportResource flags.
        /// </summary>
        private readonly IRepository<MissionResource> missionResourceRepository;
        /// <summary>
        /// Sector lookups for SetSector, always scoped to the caller's mission.
        /// </summary>
        private readonly IRepository<OrganogramArea> organogramAreaRepository;

        public VictimRestApiService(
            IRepository<Victim> victimRepository,
            IVictimService victimService,
            IRepository<VictimTriageLocation> victimTriageLocationRepository,
            IConfiguration configuration,
            IRepository<LandmarkObject> landmarkObjectRepository,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<OrganogramArea> organogramAreaRepository,
            IImageFileService imageFileService)
              : base(configuration, imageFileService)
        {
            this.victimRepository = victimRepository;
            this.victimService = victimService;
            this.victimTriageLocationRepository = victimTriageLocationRepository;
            this.landmarkObjectReposiotry = landmarkObjectRepository;
            this.missionResourceRepository = missionResourceRepository;
            this.organogramAreaRepository = organogramAreaRepository;
        }

        /// <summary>
        /// Creates one victim in the given mission and returns its new id. If a reference in the
        /// contract cannot be resolved, FillVictimInputContract throws before the image upload, so
        /// no image file is stored for a failed add.
        /// </summary>
        public async Task<AddOperationResultContract> Add(VictimRestApiContract contract, Guid missionId)
        {
            var inputContract = new AddSingleVictimContract();
            // Leaves Id as sent in the REST contract.
            await FillVictimInputContract(inputContract, contract, missionId);
            if (contract.Image is not null)
            {
                // Stores the image under a fresh random name in the mission and keeps only the
                // created file id on the victim.
                inputContract.DocumentArchiveImageFileId = (await AddImage(contract.Image, GetImageName(), missionId)).CreatedFileId;
            }

            // Set after filling, so the route's mission id is what the service receives.
            inputContract.MissionId = missionId;

            var res = await victimService.AddSingleAsync(inputContract);

            // Success is reported as true unconditionally once AddSingleAsync returns; a failure
            // inside the service would surface as an exception rather than a false result.
            return new AddOperationResultContract(res.VictimId, true);
        }

        /// <summary>
        /// Registers a batch of victims counted per triage class and gender-age group, sharing one
        /// set of base data such as sector and contamination flags. Unlike Add, the sector id is
        /// passed through without a lookup.
        /// </summary>
        public async Task<OperationResultContract> AddMultiple(AddMultipleVictimsRestApiContract addMultipleVictimsRestApiContract, Guid missionId)
        {
            var addMultipleVictimsContract = new AddMultipleVictimsContract();

            addMultipleVictimsContract.BaseData.MissionId = missionId;
            addMultipleVictimsContract.BaseData.SectorId = addMultipleVictimsRestApiContract.SectorId;
            addMultipleVictimsContract.BaseData.Burn = addMultipleVictimsRestApiContract.IsBurn;
            addMultipleVictimsContract.BaseData.ChemicalContamination = addMultipleVictimsRestApiContract.IsContaminationChemical;
            addMultipleVictimsContract.BaseData.ContaminationBio = addMultipleVictimsRestApiContract.IsContaminationBiological;
            addMultipleVictimsContract.BaseData.ContaminationRadiation = addMultipleVictimsRestApiContract.IsContaminationRadiation;

            // Each entry adds one triage and gender-age combination with its count, for example
            // TriageEnum X, GenderAgeEnum Y, Count 3.
            foreach (var victimTriageData in addMultipleVictimsRestApiContract.VictimsTriageData)
            {
                addMultipleVictimsContract.SetTriageCount(victimTriageData.TriageEnum, victimTriageData.GenderAgeEnum, victimTriageData.Count);
            }

            // The second argument is passed as null and the client's ExternalTimestamp is
            // forwarded.
            await victimService.AddMultipleAsync(addMultipleVictimsContract, null, addMultipleVictimsRestApiContract.ExternalTimestamp);

            // Always returns a default result after the service call completes.
            return new OperationResultContract();
        }

        /// <summary>
        /// All non-deleted victims of the mission, each with its image bytes when it has an image.
        /// </summary>
        public async Task<List<VictimRestApiContract>> Get(Guid missionId)
        {
           return await GetVictimForRestApi(missionId);
        }

        public async Task<VictimRestApiContract> Get(Guid id, Guid missionId)
        {
            // The id filter narrows the query to at most one row; SingleOrDefault yields null when
            // the victim is absent, deleted or in another mission.
            return (await GetVictimForRestApi(missionId, id)).SingleOrDefault();
        }

        public async Task<VictimRestApiContract> GetByExternalId(string externalId, Guid missionId)
        {
            // Returns null when no victim has this external id; if two non-deleted victims in the
            // mission share it, SingleOrDefault throws.
            return (await GetVictimForRestApi(missionId, externalId: externalId)).SingleOrDefault();
        }

        /// <summary>
        /// Edits one victim of the mission and reconciles its image: an unchanged image keeps its
        /// file, a changed or removed image deletes the old file, and a new image is uploaded.
        /// Returns a failed result instead of throwing when the victim is not in the mission.
        /// </summary>
        public async Task<OperationResultContract> Update(VictimRestApiContract contract, Guid id, Guid missionId)
        {
            var inputContract = new EditSingleVictimContract();
            // Scoped by both id and mission, so an id from another mission counts as not found.
            var victimOld = await victimRepository.GetAll()
                .Where(o => o.Id == id && o.MissionId == missionId)
                .SingleOrDefaultAsync();
            if (victimOld is null)
            {
                return new OperationResultContract(false, "Victim not found in mission");
            }

            // Runs after the existence check, so reference lookups and their exceptions only
            // happen for a victim that exists.
            await FillVictimInputContract(inputContract, contract, missionId);
            if (victimOld.DocumentArchiveImageFileId.HasValue)
            {
                // The stored image is downloaded so its bytes can be compared with the incoming
                // ones.
                var imageOld = await DownloadImage(victimOld.DocumentArchiveImageFileId.Value);
                // SequenceEqual compares byte by byte; a null incoming image counts as a change,
                // which removes the stored image.
                if (contract.Image is null || !imageOld.Content.SequenceEqual(contract.Image))
                {
                    // The old file is deleted before any new upload, and
                    // DocumentArchiveImageFileId stays unset when no new image came.
                    await DeleteImage(victimOld.DocumentArchiveImageFileId.Value);
                    
                    if (contract.Image is not null)
                    {
                        inputContract.DocumentArchiveImageFileId = (await AddImage(contract.Image, GetImageName(), missionId)).CreatedFileId;
                    }
                }
                else
                {
                    // Identical bytes reuse the existing file id, so no new file is stored.
                    inputContract.DocumentArchiveImageFileId = victimOld.DocumentArchiveImageFileId;
                }
            }
            else
            {
                if (contract.Image is not null)
                {
                    inputContract.DocumentArchiveImageFileId = (await AddImage(contract.Image, GetImageName(), missionId)).CreatedFileId;
                }
            }

            // Overwrites the Id copied from the REST body by FillVictimInputContract, so the route
            // id always decides which victim is edited.
            inputContract.Id = id;

            return await victimService.EditSingleAsync(inputContract);
        }

        /// <summary>
        /// Shared query for every read. Filters combine with AND and each null or empty argument is
        /// skipped, so with no arguments it returns all non-deleted victims of all missions. Images
        /// are downloaded one victim at a time after the query runs.
        /// </summary>
        public async Task<List<VictimRestApiContract>> GetVictimForRestApi(Guid? missionId = null, Guid? id = null, string externalId = null, bool onlyActiveMission = false)
        {
            // The Includes load the navigations GetRestApiContract reads, such as sector,
            // hospital, resources and injuries, in the same query.
            var query = victimRepository.GetAll()
                .Include(x => x.CollectionPointTriage)
                .Include(o => o.Sector)
                .Include(o => o.Hospital)
                .Include(o => o.DoctorResource.Resource)
                .Include(o => o.TransportResource.Resource)
                .Include(o => o.Mission)
                .Include(o => o.Injuries)
                .Where(r => r.DeleteDate == null);

            if (missionId != null)
            {
                query = query.Where(r => r.MissionId == missionId.Value);
            }

            if (onlyActiveMission)
            {
                // An active mission here is one that is not locked, not a simulation or template,
                // and has no end date.
                query = query.Where(o => !o.Mission.IsLocked &&
                    o.Mission.MissionCategory != global::Common.Enums.EntityEnums.MissionCategoryEnum.Simulation &&
                    o.Mission.MissionCategory != global::Common.Enums.EntityEnums.MissionCategoryEnum.MissionTemplate &&
                    o.Mission.EndDate == null);
            }

            if (id != null)
            {
                query = query.Where(r => r.Id == id);
            }

            if (!string.IsNullOrEmpty(externalId))
            {
                query = query.Where(r => r.ExternalId == externalId);
            }

            var victimsRestContracts = new List<VictimRestApiContract>();
            // Materialized before the loop so the image downloads do not run while the query is
            // still open.
            var victims = await query.ToListAsync();
            foreach (var victim in victims)
            {
                var victimRestApiContract = GetRestApiContract(victim);
                // Victims without an image keep Image unset in their contract.
                if (victim.DocumentArchiveImageFileId.HasValue)
                {
                    victimRestApiContract.Image = (await DownloadImage(victim.DocumentArchiveImageFileId.Value)).Content;
                }

                victimsRestContracts.Add(victimRestApiContract);
            }

            return victimsRestContracts;
        }

        /// <summary>
        /// Maps one loaded victim to its REST contract without touching the database. The
        /// external-id fields come from navigations and are null when the related entity is absent;
        /// TriageLocationNumber is the Order of the collection point, the reverse of the lookup in
        /// SetCollectionPointTriage.
        /// </summary>
        public VictimRestApiContract GetRestApiContract(Victim victim)
        {
            var victimRestApiContract = new VictimRestApiContract()
            {
                Id = victim.Id,
                MissionId = victim.MissionId,
                ExternalId = victim.ExternalId,
                Age = victim.Age,
                BodyPositionEnum = victim.BodyPositionEnum,
                DateOfBirth = victim.DateOfBirth,
                IsDoctorNeeded = victim.IsDoctorNeeded,
                FirstName = victim.FirstName,
                GenderEnum = victim.GenderEnum,
                LastName = victim.LastName,
                Number = victim.Number,
                TransportTypeEnum = victim.TransportTypeEnum,
                NumberPrefix = victim.NumberPrefix,
                TimelineLocationSymbolEnum = victim.TimelineLocationSymbolEnum,
                TriageEnum = victim.TriageEnum,
                TriageDate = victim.TriageDate,
                MedicalCardNumber = victim.MedicalCardNumber,
                Diagnose = victim.Diagnose,
                LanguagesSpoken = victim.LanguagesSpoken,
                DoctorResourceId = victim.DoctorResourceId,
                DoctorResourceExternalId = victim.DoctorResource?.Resource.ExternalId,
                IsHospitalRegistrationRequired = victim.IsHospitalRegistrationRequired,
                IsIntubated = victim.IsIntubated,
                HospitalObjectId = victim.LandmarkObjectId,
                HospitalObjectExternalId = victim.Hospital?.ExternalId,
                IsReanimationNeeded = victim.IsReanimationNeeded,
                IsVentilated = victim.IsVentilated,
                ContactPerson = victim.ContactPerson,
                IsContaminationBiological = victim.IsContaminationBiological,
                IsContaminationRadiation = victim.IsContaminationRadiation,
                IsContaminationChemical = victim.IsContaminationChemical,
                IsIsolationNeeded = victim.IsIsolationNeeded,
                IsTracingServiceRecordKept = victim.IsTracingServiceRecordKept,
                ContaminationDetails = victim.ContaminationDetails,
                IsBurnBedNeeded = victim.IsBurnBedNeeded,
                OtherObservations = victim.OtherObservations,
                HomeAddress = victim.HomeAddress,
                IsMedicalRecordKept = victim.IsMedicalRecordKept,
                NeedsOxygen = victim.NeedsOxygen,
                RefusalOfAssistance = victim.RefusalOfAssistance,
                SectorId = victim.SectorId,
                SectorExternalId = victim.Sector?.ExternalId,
                TransportResourceId = victim.TransportResourceId,
                TransportResourceExternalId = victim.TransportResource?.Resource.ExternalId,
                Notes = victim.Notes,
                HospitalNotes = victim.HospitalNotes,
                IsMonitored = victim.IsMonitored,
                GenderAgeEnum = victim.GenderAgeEnum,
                AgeEnum = victim.AgeEnum,
                FoundAtMapLongitude = victim.FoundAtMapLongitude,
                FoundAtMapLatitude = victim.FoundAtMapLatitude,
                FoundAtMapAddress = victim.FoundAtMapAddress,
                CurrentMapLatitude = victim.CurrentMapLatitude,
                CurrentMapLongitude = victim.CurrentMapLongitude,
                CurrentMapAddress = victim.CurrentMapAddress,
                IsVisibleOnMap = victim.IsVisibleOnMap,
                MarkerRotationAngle = victim.MarkerRotationAngle,
                IsAssessmentAirway = victim.IsAssessmentAirway,
                IsAssessmentBreathing = victim.IsAssessmentBreathing,
                IsAssessmentCirculation = victim.IsAssessmentCirculation,
                IsAssessmentDisability = victim.IsAssessmentDisability,
                IsAssessmentExposure = victim.IsAssessmentExposure,
                PainLevelEnum = victim.PainLevelEnum,
                EyeResponseLevelEnum = victim.EyeResponseLevelEnum,
                VerbalResponseLevelEnum = victim.VerbalResponseLevelEnum,
                MotorReponseLevelEnum = victim.MotorReponseLevelEnum,
                SilhouetteTypeEnum = victim.SilhouetteTypeEnum,
                SilhouettePartBurnedSumEnum = victim.SilhouettePartBurnedEnum,
                HasBurnsOfDegree1 = victim.HasBurnsOfDegree1,
                HasBurnsOfDegree2A = victim.HasBurnsOfDegree2A,
                HasBurnsOfDegree2B = victim.HasBurnsOfDegree2B,
                HasBurnsOfDegree3 = victim.HasBurnsOfDegree3,
                IsDecontaminationNeedForVictim = victim.IsDecontaminationNeedForVictim,
                IsDecontaminationNeedForVehicle = victim.IsDecontaminationNeedForVehicle,
                IsDecontaminationNeedForStaff = victim.IsDecontaminationNeedForStaff,
                IsContaminationNuclear = victim.IsContaminationNuclear,
                WasReanimated = victim.WasReanimated,
                IsPSNV = victim.IsPSNV,
                IsTransportReady = victim.IsTransportReady,
                HospitalEntryDate = victim.HospitalEntryDate,
                HospitalExitDate = victim.HospitalExitDate,
                IsICUNeeded = victim.IsICUNeeded,
                TriagePhaseEnum = victim.TriagePhaseEnum,
                TriageLocationNumber = victim.CollectionPointTriage?.Order,
                ExternalTimestamp = victim.ExternalTimestamp,
                DateModified = victim.DateModified,
                RescueProtocolUrl = victim.RescueProtocolUrl,
                TelemetryId = victim.TelemetryId,
                Injuries = getInjuriesForRestAPI(victim.Injuries),
            };
            // Image is not set here; GetVictimForRestApi adds it afterwards.
            return victimRestApiContract;
        }

        /// <summary>
        /// Copies each injury point's X and Y coordinates. The list must be loaded, as the Include
        /// in GetVictimForRestApi ensures, since it is enumerated without a null check.
        /// </summary>
        private List<InjuryRestApiContract> getInjuriesForRestAPI(IList<VictimInjuryPoint> victimInjuries)
        {
            var list = new List<InjuryRestApiContract>();

            foreach (var victimInjury in victimInjuries)
            {
                var point = new InjuryRestApiContract();
                point.X = victimInjury.X;
                point.Y = victimInjury.Y;
                list.Add(point);
            }

            return list;
        }

        /// <summary>
        /// Inverse of getInjuriesForRestAPI for writes; a null list from the client yields an empty
        /// list, so the service always receives a collection.
        /// </summary>
        private List<VictimInjuryPointContract> getInjuriesFromRestAPIContract(List<InjuryRestApiContract> victimInjuries)
        {
            var list = new List<VictimInjuryPointContract>();

            if (victimInjuries != null)
            {
                foreach (var victimInjury in victimInjuries)
                {
                    var point = new VictimInjuryPointContract();
                    point.X = victimInjury.X;
                    point.Y = victimInjury.Y;
                    list.Add(point);
                }
            }

            return list;
        }

        /// <summary>
        /// Resolves TriageLocationNumber to a collection point id by matching Order across all
        /// triage locations, with no mission filter. A null number leaves CollectionPointTriageId
        /// untouched.
        /// </summary>
        private async Task SetCollectionPointTriage(VictimInputContract inputContract, VictimRestApiContract restContract)
        {
            if (restContract.TriageLocationNumber != null)
            {
                inputContract.CollectionPointTriageId = await victimTriageLocationRepository.GetAll()
                    .Where(o => o.Order == restContract.TriageLocationNumber.Value)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();

                // SingleOrDefaultAsync returns Guid.Empty when no row matches, which is treated as
                // not found; two locations with the same Order make the query throw instead.
                if (inputContract.CollectionPointTriageId == Guid.Empty)
                {
                    throw new InvalidOperationException($"TriageLocationNumber = {restContract.TriageLocationNumber.Value} not found.");
                }
            }
        }

        /// <summary>
        /// Resolves the sector within the mission. When both SectorId and SectorExternalId are
        /// sent, the id wins and the external id is ignored, and with neither the sector stays
        /// unset.
        /// </summary>
        private async Task SetSector(VictimInputContract inputContract, VictimRestApiContract restContract, Guid missionId)
        {
            if (string.IsNullOrEmpty(restContract.SectorExternalId) && !restContract.SectorId.HasValue)
            {
                return;
            }

            if (restContract.SectorId.HasValue)
            {
                // Selecting the id from the repository, rather than copying the input, makes an id
                // from another mission come back as Guid.Empty.
                inputContract.SectorId = await organogramAreaRepository.GetAll()
                    .Where(o => o.Id == restContract.SectorId.Value && o.MissionId == missionId)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }
            else
            {
                inputContract.SectorId = await organogramAreaRepository.GetAll()
                    .Where(o => o.ExternalId == restContract.SectorExternalId && o.MissionId == missionId)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }

            // For example SectorId set to an area of a different mission gives Guid.Empty here and
            // the exception names both inputs.
            if (inputContract.SectorId == Guid.Empty)
            {
                throw new InvalidOperationException($"SectorId = {restContract.SectorId}, SectorExternalId = {restContract.SectorExternalId} not found.");
            }
        }

        /// <summary>
        /// Resolves the hospital by id or external id, preferring the id, among hospital-type
        /// landmark objects of any mission. Besides the id it copies the hospital's name into
        /// Destination.
        /// </summary>
        private async Task SetBuilding(VictimInputContract inputContract, VictimRestApiContract restContract)
        {
            if (string.IsNullOrEmpty(restContract.HospitalObjectExternalId) && !restContract.HospitalObjectId.HasValue)
            {
                return;
            }

            LandmarkObject hospitalObject;
            if (restContract.HospitalObjectId.HasValue)
            {
                hospitalObject = await landmarkObjectReposiotry.GetAll()
                    .Where(o => o.Id == restContract.HospitalObjectId.Value && o.LandmarkObjectType.SystemType == global::Common.Enums.EntityEnums.SystemLandmarkObjectTypeEnum.Hospital).SingleOrDefaultAsync();
            }
            else
            {
                hospitalObject = await landmarkObjectReposiotry.GetAll()
                                   .Where(o => o.ExternalId == restContract.HospitalObjectExternalId && o.LandmarkObjectType.SystemType == global::Common.Enums.EntityEnums.SystemLandmarkObjectTypeEnum.Hospital).SingleOrDefaultAsync();
            }

            // A landmark object that exists but is not of the Hospital type is also rejected here.
            if (hospitalObject is null)
            {
                throw new InvalidOperationException($"HospitalObjectId = {restContract.HospitalObjectId}, HospitalObjectExternalId = {restContract.HospitalObjectExternalId} not found.");
            }

            inputContract.HospitalId = hospitalObject.Id;
            inputContract.Destination = hospitalObject.Name;
        }

        /// <summary>
        /// Same pattern as SetSector, restricted to mission resources flagged as doctors; the
        /// external id is matched on the underlying Resource, not on the mission resource.
        /// </summary>
        private async Task SetDoctorResource(VictimInputContract inputContract, VictimRestApiContract restContract, Guid missionId)
        {
            if (string.IsNullOrEmpty(restContract.DoctorResourceExternalId) && !restContract.DoctorResourceId.HasValue)
            {
                return;
            }

            if (restContract.DoctorResourceId.HasValue)
            {
                inputContract.DoctorResourceId = await missionResourceRepository.GetAll()
                    .Where(o => o.Id == restContract.DoctorResourceId.Value && o.MissionId == missionId && o.IsDoctorResource)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }
            else
            {
                inputContract.DoctorResourceId = await missionResourceRepository.GetAll()
                    .Where(o => o.Resource.ExternalId == restContract.DoctorResourceExternalId && o.MissionId == missionId && o.IsDoctorResource)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }

            // A resource of the mission that is not flagged as a doctor resolves to Guid.Empty and
            // is rejected.
            if (inputContract.DoctorResourceId == Guid.Empty)
            {
                throw new InvalidOperationException($"DoctorResourceId = {restContract.DoctorResourceId}, DoctorResourceExternalId = {restContract.DoctorResourceExternalId} not found.");
            }
        }

        /// <summary>
        /// Same pattern as SetDoctorResource, restricted to resources flagged for transport.
        /// </summary>
        private async Task SetTransportResource(VictimInputContract inputContract, VictimRestApiContract restContract, Guid missionId)
        {
            if (string.IsNullOrEmpty(restContract.TransportResourceExternalId) && !restContract.TransportResourceId.HasValue)
            {
                return;
            }

            if (restContract.TransportResourceId.HasValue)
            {
                inputContract.TransportResourceId = await missionResourceRepository.GetAll()
                    .Where(o => o.Id == restContract.TransportResourceId.Value && o.MissionId == missionId && o.IsTransportResource)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }
            else
            {
                inputContract.TransportResourceId = await missionResourceRepository.GetAll()
                    .Where(o => o.Resource.ExternalId == restContract.TransportResourceExternalId && o.MissionId == missionId && o.IsTransportResource)
                    .Select(o => o.Id)
                    .SingleOrDefaultAsync();
            }

            if (inputContract.TransportResourceId == Guid.Empty)
            {
                throw new InvalidOperationException($"TransportResourceId = {restContract.TransportResourceId}, TransportResourceExternalId = {restContract.TransportResourceExternalId} not found.");
            }
        }
        /// <summary>
        /// Fills a create or edit contract from the REST contract. The lookups run first, so an
        /// unknown reference throws before any field is copied; callers rely on this to fail before
        /// touching images.
        /// </summary>
        private async Task FillVictimInputContract(VictimInputContract inputContract, VictimRestApiContract restContract, Guid missionId)
        {

            await SetCollectionPointTriage(inputContract, restContract);

            await SetSector(inputContract, restContract, missionId);

            await SetBuilding(inputContract, restContract);

            await SetDoctorResource(inputContract, restContract, missionId);

            await SetTransportResource(inputContract, restContract, missionId);

            inputContract.ExternalId = restContract.ExternalId;
            inputContract.Age = restContract.Age;
            inputContract.BodyPosition = restContract.BodyPositionEnum;
            inputContract.DateOfBirth = restContract.DateOfBirth;
            inputContract.IsDoctorNeeded = restContract.IsDoctorNeeded;
            inputContract.FirstName = restContract.FirstName;
            inputContract.Gender = restContract.GenderEnum;
            inputContract.LastName = restContract.LastName;
            inputContract.Number = restContract.Number;
            inputContract.TransportType = restContract.TransportTypeEnum;
            inputContract.IsTransportReady = restContract.IsTransportReady;
            inputContract.NumberPrefix = restContract.NumberPrefix;
            inputContract.TimelineLocationSymbolEnum = restContract.TimelineLocationSymbolEnum;
            // A missing triage is stored as Dead rather than left null.
            inputContract.Triage = restContract.TriageEnum ?? Common.Enums.EntityEnums.VictimTriageEnum.Dead;
            inputContract.TriageDate = restContract.TriageDate;
            inputContract.TriagePhaseEnum = restContract.TriagePhaseEnum;
            inputContract.MedicalCardNumber = restContract.MedicalCardNumber;
            inputContract.Diagnose = restContract.Diagnose;
            inputContract.LanguagesSpoken = restContract.LanguagesSpoken;
            inputContract.IsHospitalRegistrationRequired = restContract.IsHospitalRegistrationRequired;
            inputContract.IsIntubated = restContract.IsIntubated;
            inputContract.IsReanimationNeeded = restContract.IsReanimationNeeded;
            inputContract.IsVentilated = restContract.IsVentilated;
            inputContract.ContactPerson = restContract.ContactPerson;
            inputContract.IsContaminationBiological = restContract.IsContaminationBiological;
            inputContract.IsContaminationRadiation = restContract.IsContaminationRadiation;
            inputContract.IsContaminationChemical = restContract.IsContaminationChemical;
            inputContract.IsIsolationNeeded = restContract.IsIsolationNeeded;
            inputContract.IsTracingServiceRecordKept = restContract.IsTracingServiceRecordKept;
            inputContract.ContaminationDetails = restContract.ContaminationDetails;
            inputContract.IsBurnBedNeeded = restContract.IsBurnBedNeeded;
            inputContract.OtherObservations = restContract.OtherObservations;
            inputContract.HomeAddress = restContract.HomeAddress;
            inputContract.IsMedicalRecordKept = restContract.IsMedicalRecordKept;
            inputContract.NeedsOxygen = restContract.NeedsOxygen;
            inputContract.RefusalOfAssistance = restContract.RefusalOfAssistance;
            inputContract.Notes = restContract.Notes;
            inputContract.HospitalNotes = restContract.HospitalNotes;
            inputContract.IsMonitored = restContract.IsMonitored;
            inputContract.GenderAgeEnum = restContract.GenderAgeEnum;
            inputContract.AgeEnum = restContract.AgeEnum;
            inputContract.FoundAtMapLongitude = restContract.FoundAtMapLongitude;
            inputContract.FoundAtMapLatitude = restContract.FoundAtMapLatitude;
            inputContract.FoundAtMapAddress = restContract.FoundAtMapAddress;
            inputContract.CurrentMapLatitude = restContract.CurrentMapLatitude;
            inputContract.CurrentMapLongitude = restContract.CurrentMapLongitude;
            inputContract.CurrentMapAddress = restContract.CurrentMapAddress;
            inputContract.IsVisibleOnMap = restContract.IsVisibleOnMap;
            inputContract.MarkerRotationAngle = restContract.MarkerRotationAngle;
            inputContract.IsAssessmentAirway = restContract.IsAssessmentAirway;
            inputContract.IsAssessmentBreathing = restContract.IsAssessmentBreathing;
            inputContract.IsAssessmentCirculation = restContract.IsAssessmentCirculation;
            inputContract.IsAssessmentDisability = restContract.IsAssessmentDisability;
            inputContract.IsAssessmentExposure = restContract.IsAssessmentExposure;
            inputContract.PainLevelEnum = restContract.PainLevelEnum;
            inputContract.EyeResponseLevelEnum = restContract.EyeResponseLevelEnum;
            inputContract.VerbalResponseLevelEnum = restContract.VerbalResponseLevelEnum;
            inputContract.MotorReponseLevelEnum = restContract.MotorReponseLevelEnum;
            inputContract.SilhouetteTypeEnum = restContract.SilhouetteTypeEnum;
            inputContract.SilhouettePartBurnedSumEnum = restContract.SilhouettePartBurnedSumEnum;
            inputContract.HasBurnsOfDegree1 = restContract.HasBurnsOfDegree1;
            inputContract.HasBurnsOfDegree2A = restContract.HasBurnsOfDegree2A;
            inputContract.HasBurnsOfDegree2B = restContract.HasBurnsOfDegree2B;
            inputContract.HasBurnsOfDegree3 = restContract.HasBurnsOfDegree3;
            inputContract.IsDecontaminationNeedForVictim = restContract.IsDecontaminationNeedForVictim;
            inputContract.IsDecontaminationNeedForVehicle = restContract.IsDecontaminationNeedForVehicle;
            inputContract.IsDecontaminationNeedForStaff = restContract.IsDecontaminationNeedForStaff;
            inputContract.WasReanimated = restContract.WasReanimated;
            inputContract.IsPSNV = restContract.IsPSNV;
            inputContract.HospitalEntryDate = restContract.HospitalEntryDate;
            inputContract.HospitalExitDate = restContract.HospitalExitDate;
            inputContract.IsICUNeeded = restContract.IsICUNeeded;
            inputContract.IsContaminationNuclear = restContract.IsContaminationNuclear;
            inputContract.Injuries = getInjuriesFromRestAPIContract(restContract.Injuries);
            // Always sent as an empty collection.
            inputContract.ExtendedProperties = [];
            // Update later overwrites this with the route id; Add keeps it.
            inputContract.Id = restContract.Id;
            inputContract.ExternalTimestamp = restContract.ExternalTimestamp;
            inputContract.RescueProtocolUrl = restContract.RescueProtocolUrl;
            inputContract.TelemetryId = restContract.TelemetryId;
            // The current position wins as soon as any of its three parts is present, and the
            // three values are taken together. For example CurrentMapLatitude 48.1 with no current
            // longitude or address gives MapLatitude 48.1 and MapLongitude null, not the found-at
            // longitude.
            if (restContract.CurrentMapLatitude != null || restContract.CurrentMapLongitude != null || !string.IsNullOrEmpty(restContract.CurrentMapAddress))
            {
                inputContract.MapLatitude = restContract.CurrentMapLatitude;
                inputContract.MapLongitude = restContract.CurrentMapLongitude;
                inputContract.MapAddress = restContract.CurrentMapAddress;
            }
            else
            {
                inputContract.MapLatitude = restContract.FoundAtMapLatitude;
                inputContract.MapLongitude = restContract.FoundAtMapLongitude;
                inputContract.MapAddress = restContract.FoundAtMapAddress;
            }
        }

        /// <summary>
        /// True when no non-deleted victim in the mission already uses this external id;
        /// soft-deleted victims do not block reuse.
        /// </summary>
        public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId)
        {
            return !await victimRepository.AnyAsync(o => o.ExternalId == externalId && o.MissionId == missionId && o.DeleteDate == null);
        }

        /// <summary>
        /// Searches every mission by external id, keeping only missions that pass the
        /// active-mission filter in GetVictimForRestApi.
        /// </summary>
        public async Task<List<VictimRestApiContract>> GetVictimsInActiveMissions(string victimExternalID)
        {
            return await GetVictimForRestApi(externalId: victimExternalID, onlyActiveMission: true);
        }

        /// <summary>
        /// A new GUID per call gives each uploaded photo a distinct file name, even for the same
        /// victim.
        /// </summary>
        private string GetImageName() => $"victimPhoto_{Guid.NewGuid()}.png";

        /// <summary>
        /// Deletes only when the victim exists in the given mission and is not already deleted;
        /// otherwise returns a failed result without calling the service.
        /// </summary>
        public async Task<OperationResultContract> DeleteById(Guid missionId, Guid id)
        {
            if (await victimRepository.AnyAsync(o => o.MissionId == missionId && o.Id == id && o.DeleteDate == null))
            {
                // The service takes a list of ids, so the single id is wrapped in a one-item
                // ListIdsContract.
                var listIdsContract = new ListIdsContract() { Ids = { id } };
                return await victimService.Delete(listIdsContract);
            }
            else
            {
                return new OperationResultContract(false, "Victim not found in mission");
            }
        }
        /// <summary>
        /// Translates an external id to the victim id within the mission, then reuses DeleteById
        /// for the existence check and deletion.
        /// </summary>
        public async Task<OperationResultContract> DeleteByExternalId(Guid missionId, string externalId)
        {
            var victimId = Guid.Empty;
            if (!string.IsNullOrEmpty(externalId))
            {
                // Two non-deleted victims with the same external id in the mission make
                // SingleOrDefaultAsync throw; no match yields Guid.Empty.
                victimId = await victimRepository.GetAll()
                    .Where(o => o.MissionId == missionId && o.ExternalId == externalId && o.DeleteDate == null)
                    .Select(o => o.Id)
                        .SingleOrDefaultAsync();
            }
            // A null or empty external id skips the lookup and passes Guid.Empty on to DeleteById.
            return await DeleteById(missionId, victimId);
        }
    }
}
