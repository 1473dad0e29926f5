/*
 * Connects the REST API's organogram area contracts to the domain layer, always within one
 * mission. Writes go through the organogram standard service: Add and Update copy contract fields
 * into an add/edit item contract, and Update then syncs the area's assigned resources by set
 * difference. Reads query the area repository directly for areas of the mission with no delete
 * date and project them into contracts. The full read also loads resources and damages and
 * attaches related messages in a second query, while the simple read returns only the area's own
 * fields. AddUpdateOrganogramArea uses Exist to choose between Update and Add.
 */
using System.Linq.Expressions;
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services
{
    public class OrganogramAreaRestApiService : IOrganogramAreaRestApiService
    {
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        /// <summary>
        /// Used only to load the messages whose sender or receiver belongs to one of the returned
        /// areas.
        /// </summary>
        private readonly IRepository<Message> messageRepository;
        private readonly IOrganogramStandardService organogramService;

        public OrganogramAreaRestApiService(
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<Message> messageRepository,
            IOrganogramStandardService organogramService)
        {
            this.organogramAreaRepository = organogramAreaRepository;
            this.organogramService = organogramService;
            this.messageRepository = messageRepository;
        }

        /// <summary>
        /// Only Update syncs resources and sets the leading resource, so the contract's Resources
        /// are not mapped in this method.
        /// </summary>
        public async Task<AddOperationResultContract> Add(OrganogramAreaRestApiContract contract, Guid missionId)
        {
            // The Type check must come first, because the mapping below casts contract.Type to int
            // and would throw on a null value.
            if (!contract.Type.HasValue)
            {
                return new AddOperationResultContract(Guid.Empty, false, $"Organogram with Type: null cannot exist in mission");
            }

            // Only one Sector area and one Staging area may exist per mission; other types are not
            // limited here. On a conflict the result carries Guid.Empty and the failure message,
            // and nothing is written.
            if ((contract.Type == OrganogramAreaTypeEnum.Sector || contract.Type == OrganogramAreaTypeEnum.Staging) &&
                organogramAreaRepository.Any(o => o.MissionId == missionId && o.Type == contract.Type))
            {
                return new AddOperationResultContract(Guid.Empty, false, $"Organogram with Type: {contract.Type} exists in mission");
            }

            // Null IsHidden and IsPlanned flags become false, so a caller that omits them creates
            // a visible, unplanned area.
            var addEditContract = new AddEditOrganogramStandardItemContract
            {
                MissionId = missionId,
                Name = contract.Name,
                Abbreviation = contract.Abbreviation,
                ActualGroupLeader = contract.ActualGroupLeader,
                ActualResourceLeader = contract.ActualResourceLeader,
                ActualStaff = contract.ActualStaff,
                DepartmentStationId = contract.DepartmentStationId,
                Description = contract.Description,
                Email = contract.Email,
                Fax = contract.Fax,
                Leader = contract.Leader,
                MapAddress = contract.MapAddress,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                ParentId = contract.ParentAreaId,
                Phone = contract.PhoneNumber,
                RadioCall = contract.RadioCall,
                RadioChannel = contract.RadioChannel,
                SectorChannel = contract.SectorLeadingChannel,
                StagingChannel = contract.StagingLeadingChannel,
                SymbolId = contract.SymbolId,
                SymbolLabel = contract.SymbolLabel,
                Type = (int)contract.Type,
                ExternalId = contract.ExternalId,
                IsHiddenExternally = contract.IsHidden ?? false,
                IsPlanned = contract.IsPlanned ?? false,
            };

            var result = await organogramService.Add(addEditContract);

            // Reports the id that the organogram service returned for the new area, with an empty
            // message.
            return new AddOperationResultContract(result.Id, true, "");
        }
        public async Task<List<OrganogramAreaRestApiContract>> GetSimple(Guid missionId)
        {
            // A null id and an empty external id switch off both filters, so every live area of
            // the mission is returned.
            return await GetOrganogramForRestApiSimple(missionId, null, string.Empty);
        }

        public async Task<OrganogramAreaRestApiContract> GetSimple(Guid missionId, Guid? organogramAreaId, string organogramAreaExternalId)
        {
            // When both an id and an external id are given, both filters apply together. Null is
            // returned when no area matches both.
            return (await GetOrganogramForRestApiSimple(missionId, organogramAreaId, organogramAreaExternalId)).FirstOrDefault();
        }


        public async Task<List<OrganogramAreaRestApiContract>> Get(Guid missionId)
        {
            // Full read of every live area in the mission, including resources, damages and
            // messages.
            return await GetOrganogramForRestApi(missionId, null, string.Empty);
        }

        public async Task<OrganogramAreaRestApiContract> Get(Guid id, Guid missionId)
        {
            // Null when the id is not a live area of this mission.
            return (await GetOrganogramForRestApi(missionId, id, string.Empty)).FirstOrDefault();
        }

        public async Task<OrganogramAreaRestApiContract> GetByExternalId(string externalId, Guid missionId)
        {
            // An empty external id would apply no filter and return the first live area of the
            // mission, so callers need a non-empty value.
            return (await GetOrganogramForRestApi(missionId, null, externalId)).FirstOrDefault();
        }

        public async Task<OperationResultContract> Update(OrganogramAreaRestApiContract contract, Guid id, Guid missionId)
        {
            if (!contract.Type.HasValue)
            {
                return new OperationResultContract(false, $"Organogram with Type: null cannot exist in mission");
            }

            // LeadingResourceId is the first resource flagged as the area's leading resource. It
            // stays null when Resources is null or no resource carries the flag.
            var itemContract = new AddEditOrganogramStandardItemContract
            {
                Id = id,
                MissionId = missionId,
                Name = contract.Name,
                Abbreviation = contract.Abbreviation,
                ActualGroupLeader = contract.ActualGroupLeader,
                ActualResourceLeader = contract.ActualResourceLeader,
                ActualStaff = contract.ActualStaff,
                DepartmentStationId = contract.DepartmentStationId,
                Description = contract.Description,
                Email = contract.Email,
                Fax = contract.Fax,
                Leader = contract.Leader,
                MapAddress = contract.MapAddress,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                ParentId = contract.ParentAreaId,
                Phone = contract.PhoneNumber,
                RadioCall = contract.RadioCall,
                RadioChannel = contract.RadioChannel,
                SectorChannel = contract.SectorLeadingChannel,
                StagingChannel = contract.StagingLeadingChannel,
                SymbolId = contract.SymbolId,
                SymbolLabel = contract.SymbolLabel,
                Type = (int)contract.Type,
                IsHiddenExternally = contract.IsHidden ?? false,
                IsPlanned = contract.IsPlanned ?? false,
                ExternalId = contract.ExternalId,
                LeadingResourceId = contract.Resources?.FirstOrDefault(x => x.IsOrganogramAreaLeadingResource)?.Id,
            };

            // The edit runs before the resource sync. A failed edit is returned as it is and the
            // sync is skipped.
            var result = await organogramService.Edit(itemContract, contract.ModificationDate);

            if (!result.Success)
            {
                return result;
            }

            // The current assignments are read only after the edit has succeeded, so the diff
            // compares against the stored state.
            var currentAssignedResources = await organogramService.GetResourcesAssignedToOrganogramItem(id);

            // A null Resources list leaves assignments untouched, while an empty list unassigns
            // every current resource. For example, current {A, B} and contract {B, C} unassign A
            // and assign C, and B stays unchanged.
            if (contract.Resources != null)
            {
                foreach (var deleted in currentAssignedResources.Select(x => x.Id).Except(contract.Resources.Select(x => x.Id)))
                {
                    await organogramService.UnassignResourceFromOrganogramItem(id, deleted);
                }

                foreach (var added in contract.Resources.Select(x => x.Id).Except(currentAssignedResources.Select(x => x.Id)))
                {
                    await organogramService.AssignResourceToOrganogramItem(id, added);
                }
            }

            // Only the success flag is returned; any message from the edit result is not carried
            // over.
            return new OperationResultContract { Success = result.Success };
        }

        public async Task<List<OrganogramAreaRestApiContract>> GetOrganogramForRestApi(Guid missionId, Guid? id, string externalId, OrganogramAreaFilterModel? organogramAreaFilterModel = null)
        {
            // The includes load each mission resource's resource with its devices, radio channel
            // and type, plus the mission resource devices, so that the resource contracts can be
            // built from the model.
            IQueryable<OrganogramArea> query = organogramAreaRepository.GetAll()
                .Include(x => x.Damages)
                .Include(x => x.MissionResources).ThenInclude(x => x.Resource.ResourceDevices)
                .Include(x => x.MissionResources).ThenInclude(x => x.Resource.SingleMissionResourceDevices)
                .Include(x => x.MissionResources).ThenInclude(x => x.Resource.RadioChannel)
                .Include(x => x.MissionResources).ThenInclude(x => x.Resource.ResourceType)
                .Include(x => x.MissionResources).ThenInclude(x => x.MissionResourceDevices)
                .Where(r => r.MissionId == missionId && r.DeleteDate == null);

            // The id and external id filters combine with AND when both are given.
            if (id != null)
                query = query.Where(r => r.Id == id);

            if (!string.IsNullOrEmpty(externalId))
                query = query.Where(r => r.ExternalId == externalId);

            // The filter model narrows the result to areas holding a given mission resource,
            // matched by its id, by its resource's external id, or by both.
            if (organogramAreaFilterModel != null)
            {
                if (organogramAreaFilterModel.MissionResourceId.HasValue)
                    query = query.Where(o => o.MissionResources.Any(r => r.Id == organogramAreaFilterModel.MissionResourceId.Value));

                if (!string.IsNullOrEmpty(organogramAreaFilterModel.MissionResourceExternalId))
                    query = query.Where(o => o.MissionResources.Any(r => r.Resource.ExternalId == organogramAreaFilterModel.MissionResourceExternalId));
            }

            // Within each area, resources and damages with a delete date are left out.
            var organogramAreaRestApiContracts = await query
                .Select(s => new OrganogramAreaRestApiContract
                {
                    Id = s.Id,
                    Name = s.Name,
                    MissionId = s.MissionId,
                    Abbreviation = s.Abbreviation,
                    ActualGroupLeader = s.ActualGroupLeader,
                    ActualResourceLeader = s.ActualResourceLeader,
                    ActualStaff = s.ActualStaff,
                    DepartmentStationId = s.DepartmentStationId,
                    Description = s.Description,
                    Email = s.Email,
                    ExternalId = s.ExternalId,
                    Fax = s.Fax,
                    Leader = s.Leader,
                    MapAddress = s.MapAddress,
                    MapLatitude = s.MapLatitude,
                    MapLongitude = s.MapLongitude,
                    ParentAreaId = s.ParentAreaId,
                    PhoneNumber = s.PhoneNumber,
                    RadioCall = s.RadioCall,
                    RadioChannel = s.RadioChannel,
                    SectorLeadingChannel = s.SectorLeadingChannel,
                    StagingLeadingChannel = s.StagingLeadingChannel,
                    SymbolId = s.SymbolId,
                    IsHidden = s.IsHiddenExternally,
                    SymbolLabel = s.SymbolLabel,
                    Type = s.Type,
                    Resources = s.MissionResources.Where(o => !o.DeleteDate.HasValue).Select(o => MissionResourceRestApiService.GetContractFromModel(o)).ToList(),
                    Damages = s.Damages.Where(o => !o.DeleteDate.HasValue).Select(o => DamageRestApiService.GetContractFromModel(o)).ToList(),
                }).ToListAsync();

            // Messages are filled in after the area query, with one extra query for the whole
            // list.
            await GetMessagesForOrganogram(organogramAreaRestApiContracts);

            return organogramAreaRestApiContracts;
        }

        /// <summary>
        /// All messages for the listed areas are fetched in one query and then grouped in memory. A
        /// message whose sender and receiver both sit in listed areas appears under both areas.
        /// </summary>
        private async Task GetMessagesForOrganogram(List<OrganogramAreaRestApiContract> organogramAreaRestApiContracts)
        {
            var organogramIds = organogramAreaRestApiContracts.Select(o => o.Id).ToList();
            var messages = await messageRepository.GetAll(new[] { "Receiver", "Sender", "Attachments", "FavouriteForRoles", "MessageType" })
                .Where(o => (o.Sender.OrganogramAreaId.HasValue && organogramIds.Contains(o.Sender.OrganogramAreaId.Value))
                            || (o.Receiver.OrganogramAreaId.HasValue && organogramIds.Contains(o.Receiver.OrganogramAreaId.Value)))
                .ToListAsync();

            foreach (var organogram in organogramAreaRestApiContracts)
            {
                // The null-conditional accesses keep a message without a loaded sender or receiver
                // from throwing; such a message is matched only through the side that is present.
                organogram.Messages = messages.Where(o => o.Sender?.OrganogramAreaId == organogram.Id || o.Receiver?.OrganogramAreaId == organogram.Id).Select(s => MessageRestApiService.GetContractFromModel(s)).ToList();
            }
        }

        public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId)
        {
            // There is no delete-date filter here, so an external id still held by a soft-deleted
            // area counts as taken.
            return !await organogramAreaRepository.AnyAsync(o => o.ExternalId == externalId
                                                                && o.MissionId == missionId);
        }

        public async Task<List<OrganogramAreaRestApiContract>> Get(OrganogramAreaFilterModel filterModel, Guid missionId)
        {
            return await GetOrganogramForRestApi(missionId, null, string.Empty, filterModel);
        }

        public async Task<OperationResultContract> Delete(Guid missionId, Guid organogramId)
        {
            // The lookup requires only the id and the mission, so an already soft-deleted area
            // still passes on to the service's Delete.
            if (!await organogramAreaRepository.AnyAsync(o => o.Id == organogramId && o.MissionId == missionId))
            {
                return new OperationResultContract(false, $"Organogram with Id: {organogramId} does not exist in mission");
            }

            return await organogramService.Delete(organogramId);
        }

        public async Task<bool> Exist(Guid missionId, Guid? id, string externalId)
        {
            // A non-empty id takes precedence, and Guid.Empty is treated like a missing id. Only
            // then is the external id tried, and false is returned when neither is given.
            if (id != null && id != Guid.Empty)
            {
                return await organogramAreaRepository.AnyAsync(o => o.Id == id
                                                                    && o.MissionId == missionId
                                                                    && o.DeleteDate == null);
            }
            else if (!string.IsNullOrEmpty(externalId))
            {
                return await organogramAreaRepository.AnyAsync(o => o.ExternalId == externalId
                                                                    && o.MissionId == missionId
                                                                    && o.DeleteDate == null);
            }

            return false;
        }

        /// <summary>
        /// This is an upsert. An existing area, found by id or else by external id, is updated
        /// under its id; otherwise a new area is added.
        /// </summary>
        public async Task<OperationResultContract> AddUpdateOrganogramArea(Guid missionId, OrganogramAreaRestApiContract contract)
        {
            // A null contract throws here and never becomes an operation result.
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            OperationResultContract result;

            if (await Exist(missionId, contract.Id, contract.ExternalId))
            {
                // When the contract has no id, Exist matched by external id, so the stored id is
                // looked up with the same filters. For example, Id = Guid.Empty and ExternalId "x"
                // resolve to the id of the live area with "x" in this mission.
                var areaId = contract.Id != Guid.Empty
                    ? contract.Id
                    : (await organogramAreaRepository.GetFirstOrDefaultAsync(o => o.MissionId == missionId && o.ExternalId == contract.ExternalId && o.DeleteDate == null))?.Id ?? Guid.Empty;
                result = await Update(contract, areaId, missionId);
            }
            else
            {
                // Add still rejects a null Type and a second Sector or Staging area, so an upsert
                // can fail here as well.
                result = await Add(contract, missionId);
            }
            return result;
        }

        public async Task<Guid> GetGuidAsync(Guid missionId, string externalId)
        {
            // Returns Guid.Empty when nothing matches. Soft-deleted areas are not excluded, so a
            // deleted area's id can be returned.
            return (await organogramAreaRepository.GetFirstOrDefaultAsync(o => o.MissionId == missionId && o.ExternalId == externalId))?.Id ?? Guid.Empty;
        }

        public async Task<List<OrganogramAreaRestApiContract>> GetOrganogramForRestApiSimple(Guid missionId, Guid? id, string externalId, OrganogramAreaFilterModel? organogramAreaFilterModel = null)
        {
            // No includes are applied, because the projection below reads only the area's own
            // columns.
            var query = organogramAreaRepository.GetAll().Where(r => r.MissionId == missionId && r.DeleteDate == null);

            if (id != null)
                query = query.Where(r => r.Id == id);

            if (!string.IsNullOrEmpty(externalId))
                query = query.Where(r => r.ExternalId == externalId);

            // Resources, Damages and Messages are not set here and keep whatever defaults the
            // contract type gives them.
            var organogramAreaRestApiContracts = await query
                .Select(s => new OrganogramAreaRestApiContract
                {
                    Id = s.Id,
                    Name = s.Name,
                    MissionId = s.MissionId,
                    Abbreviation = s.Abbreviation,
                    ActualGroupLeader = s.ActualGroupLeader,
                    ActualResourceLeader = s.ActualResourceLeader,
                    ActualStaff = s.ActualStaff,
                    DepartmentStationId = s.DepartmentStationId,
                    Description = s.Description,
                    Email = s.Email,
                    ExternalId = s.ExternalId,
                    Fax = s.Fax,
                    Leader = s.Leader,
                    MapAddress = s.MapAddress,
                    MapLatitude = s.MapLatitude,
                    MapLongitude = s.MapLongitude,
                    ParentAreaId = s.ParentAreaId,
                    PhoneNumber = s.PhoneNumber,
                    RadioCall = s.RadioCall,
                    RadioChannel = s.RadioChannel,
                    SectorLeadingChannel = s.SectorLeadingChannel,
                    StagingLeadingChannel = s.StagingLeadingChannel,
                    SymbolId = s.SymbolId,
                    IsHidden = s.IsHiddenExternally,
                    SymbolLabel = s.SymbolLabel,
                    Type = s.Type,
                }).ToListAsync();

            return organogramAreaRestApiContracts;
        }
    }
}
