/*
 * Maps an external mission record onto an AddEditELSMissionContract, passes it to
 * missionService.AddNewElsMission and then saves the feed offset. A static semaphore lets only one
 * SaveMission run at a time across instances. It is separate from the message service's semaphore,
 * so mission and message saves can overlap. Status and type are converted through EnumHelper, and
 * the dispatch number is turned into a string.
 */
using MiviZo.AgentsApi.Contracts.Mission;
using MiviZo.AgentsApi.Interfaces;
using MiviZo.AgentsApi.Helpers;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Missions;

namespace MiviZo.AgentsApi.Services
{
    public class IgnisACPMissionService : IIgnisACPMissionService
    {
        private readonly IMissionService missionService;
        private readonly IIgnisOffsetService ignisOffsetService;
        /// <summary>
        /// A count of one makes the semaphore a process-wide lock that all instances of this class
        /// share.
        /// </summary>
        static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);


        public IgnisACPMissionService(IMissionService missionService,
                                      IIgnisOffsetService ignisOffsetService)
        {
            this.missionService = missionService;
            this.ignisOffsetService = ignisOffsetService;
        }

        public async Task<IgnisACPMissionUpdateResponseContract> SaveMission(IgnisACPMissionContract contract)
        {
            await semaphoreSlim.WaitAsync();

            try
            {
                // There is no null check, so a null contract throws NullReferenceException here,
                // and finally still releases the semaphore.
                AddEditELSMissionContract model = new AddEditELSMissionContract()
                {
                    ExternalId = contract.ExternalId,
                    MissionState = EnumHelper.GetMissionStateEnum(contract.Status),
                    DispatchNumber = contract.DispatchNumber.ToString(),
                    StartDate = contract.StartDate,
                    EndDate = contract.EndDate,
                    Definition = contract.Definition,
                    Keyword = contract.Keyword,
                    MissionType = EnumHelper.GetMissionTypeEnum(contract.Type),
                    ObjectName = contract.ObjectName,
                    Description = contract.Descritpion,
                    AlarmDetail = contract.Detail,
                    MapLatitude = contract.Latitude,
                    MapLongitude = contract.Longitude,
                    ObjectId = contract.ObjectId,
                    AdditionalInformation = contract.AdditionalInformation,
                    Street = contract.Street,
                    StreetNumber = contract.StreetNumber,
                    PostalCode = contract.PostalCode,
                    District = contract.District,
                    City = contract.City,
                };
                var result = await missionService.AddNewElsMission(model);

                // The offset is saved whether or not the mission call reports success, but not if
                // that call throws.
                await ignisOffsetService.SaveOffset(contract.Offset);

                // Only the success flag of the domain result is passed back to the caller.
                return new IgnisACPMissionUpdateResponseContract
                {
                    Success = result.Success,
                };
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }
    }
}
