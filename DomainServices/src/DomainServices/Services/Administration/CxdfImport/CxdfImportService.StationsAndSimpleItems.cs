/*
 * Imports single JSON rows for stations, mission priorities, districts, special equipment, reports
 * and Active Directory group settings, and holds helpers that prepare users, resources and
 * predefined organograms. Each Process method deserializes its row and builds a unique-value key.
 * It looks that key up in the context's UniqueValues, then skips, edits or adds the record and
 * updates the shared skipped, updated or added counter. ProcessStations reads the class-level
 * stationSymbol and landmarkObjectTypes, so these must be loaded before rows are processed.
 * ConnectStations takes the same values as parameters and creates, in one batch, the stations that
 * resources and resource groups name but the database lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Common.Consts;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using Common.Security;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.District;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.ObjectManagement;
using Interfaces.Administration.Reports;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.CxdfImport
{
    internal partial class CxdfImportService : ICxdfImportService
    {
        /// <summary>
        /// Whatever the row says, the station is given the class-level station symbol, the first
        /// landmark type whose SystemType is Station, and Operating status. If no such type exists,
        /// FirstOrDefault leaves the default value of the Id type.
        /// </summary>
        private async Task ProcessStations(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<LandmarkObjectInputContract>(data);

            contract.SymbolId = stationSymbol?.Id;
            contract.LandmarkObjectTypeId = landmarkObjectTypes
                .Where(s => s.SystemType == SystemLandmarkObjectTypeEnum.Station)
                .Select(s => s.Id)
                .FirstOrDefault();
            contract.Status = LandmarkObjectStatusEnum.Operating;
            var rowUniqueValueContract = contract.GetUniqueValueContract();
            // A record counts as existing when an entry in context.UniqueValues equals the row's
            // key. On several matches the first one supplies the Id.
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                // Every reaction other than Overwrite counts the row as skipped and leaves the
                // stored record untouched.
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }
                
                // Copying the matched Id onto the contract makes Edit update the stored station
                // instead of creating a second one.
                contract.Id = existingItem.Id;
                await landmarkObjectDataService.Edit(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                // Unlike the other Process methods, this one does not copy the Id returned by Add
                // back onto the contract.
                await landmarkObjectDataService.Add(contract);
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Follows the same skip, overwrite or add flow as ProcessStations, but takes the row's
        /// fields as they are. The Id returned by Add is written back onto the contract.
        /// </summary>
        private async Task ProcessMissionPriority(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<MissionPriorityFormInputContract>(data);

            var rowUniqueValueContract = contract.GetUniqueValueContract();
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }
                
                contract.Id = existingItem.Id;
                await missionPriorityService.Edit(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                contract.Id = (await missionPriorityService.Add(contract)).Id;
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Same existence check and skip, overwrite or add flow, applied to districts through
        /// districtService.
        /// </summary>
        private async Task ProcessDistricts(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<DistrictFormInputContract>(data);

            var rowUniqueValueContract = contract.GetUniqueValueContract();
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }

                contract.Id = existingItem.Id;
                await districtService.Edit(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                contract.Id = (await districtService.Add(contract)).Id;
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Same flow for special equipment. An existing match with Overwrite edits the record, and
        /// no match adds it and records the new Id.
        /// </summary>
        private async Task ProcessSpecialEquipments(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<SpecialEquipmentFormInputContract>(data);

            var rowUniqueValueContract = contract.GetUniqueValueContract();
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }

                contract.Id = existingItem.Id;
                await specialEquipmentService.Edit(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                contract.Id = (await specialEquipmentService.Add(contract)).Id;
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Same flow for reports through reportsService.
        /// </summary>
        private async Task ProcessReports(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<ReportFormInputContract>(data);

            var rowUniqueValueContract = contract.GetUniqueValueContract();
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }

                contract.Id = existingItem.Id;
                await reportsService.Edit(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                contract.Id = (await reportsService.Add(contract)).Id;
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Both branches call ModifyActiveDirectorySettingsAsync. The only difference between an
        /// update and an insert is whether contract.Id was set from the matched record beforehand.
        /// </summary>
        private async Task ProcessActiveDirectoryGroup(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
        {
            var contract = JsonConvert.DeserializeObject<ActiveDirectorySettingsContract>(data);

            var rowUniqueValueContract = contract.GetUniqueValueContract();
            var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

            if (existingItem != null)
            {
                if (ifExist != ReactionIfErrorEnum.Overwrite)
                {
                    await IncreaseSkippedCount();
                    return;
                }

                contract.Id = existingItem.Id;
                await activeDirectorySettingsService.ModifyActiveDirectorySettingsAsync(contract);
                await IncreaseUpdatedCount();
            }
            else
            {
                contract.Id = (await activeDirectorySettingsService.ModifyActiveDirectorySettingsAsync(contract)).Id;
                await IncreaseAddedCount();
            }
        }

        /// <summary>
        /// Runs only when the imported user has no password. For example, a user named "operator1"
        /// with an empty password gets "operator1" as the password, is marked as not yet changed,
        /// and must change it.
        /// </summary>
        private void SetUserPassword(UserFormInputContract userContract)
        {
            if (userContract.Password.IsNullOrEmpty())
            {
                userContract.Password = userContract.Name;
                userContract.IsPasswordChanged = false;
                userContract.MustChangePassword = true;

                // The hash and salt are built from the Name, the same value just put into
                // Password, so the synchronized copy matches the initial password.
                var passwordData = SecurityHelper.CreateUserHashAndSalt(userContract.Name);
                userContract.PasswordDataForSynchronization = new PasswordSynchronizationContract
                {
                    Password = passwordData.PasswordHash,
                    Salt = passwordData.PasswordSalt
                };
            }
        }

        /// <summary>
        /// Creates a station for every name that resources or resource groups mention and that no
        /// existing landmark object has. For example, resources naming "North " and "north" with
        /// "NORTH" already stored add nothing. With no existing station, both "North" and "north"
        /// would be added, because the Distinct after Trim compares case-sensitively.
        /// </summary>
        private async Task ConnectStations(List<ResourceImportContract> resourcesContract, List<AddEditResourceGroupFormInputContract> resourcesGroupContract, SymbolContract stationSymbol, List<LandmarkObjectTypeContract> landmarkObjectTypes)
        {
            // The status notification is sent before any names are collected or stations are
            // saved.
            await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectStations");

            var landmarkObjectInputsToAdd = new List<LandmarkObjectInputContract>();

            var resourcesStations = resourcesContract.Select(s => s.Station).Distinct().ToList();
            var resourcesGroupStations = resourcesGroupContract.Select(s => s.Station).Distinct().ToList();

            // Nulls are removed before Trim, which would otherwise throw on a null station.
            // Trimming can make new duplicates, so Distinct runs again after it.
            var stationNames = resourcesStations.Union(resourcesGroupStations).Where(s => s != null).Select(s => s.Trim()).Distinct().ToList();

            var existingStationNames = await landmarkObjectDataService.GetLandmarkObjectNames();
            // Existing names are lowercased and trimmed so that the check below ignores letter
            // case and surrounding spaces on both sides.
            existingStationNames = existingStationNames.Select(s => s.ToLower().Trim()).ToList();
            // A name that is empty after trimming is dropped here. A name is kept only if its
            // lowercase form differs from every existing name.
            stationNames = stationNames.Where(st => !string.IsNullOrEmpty(st) && existingStationNames.All(e => e != st.ToLower())).ToList();

            foreach (var stationToAdd in stationNames)
            {
                landmarkObjectInputsToAdd.Add(new LandmarkObjectInputContract
                {
                    Name = stationToAdd,
                    Abbreviation = stationToAdd,
                    Status = LandmarkObjectStatusEnum.Operating,
                    LandmarkObjectTypeId = landmarkObjectTypes
                        .Where(s => s.SystemType == SystemLandmarkObjectTypeEnum.Station)
                        .Select(s => s.Id)
                        .FirstOrDefault(),
                    SymbolId = stationSymbol?.Id
                });
            }

            // All new stations are saved in one AddRange call, which runs even when the list is
            // empty.
            await landmarkObjectDataService.AddRange(landmarkObjectInputsToAdd);
        }


        /// <summary>
        /// Fills ResourceId on each device whose MonitoringId is a key in the dictionary. It throws
        /// nothing for unknown ids and leaves those devices' ResourceId as it was. A null
        /// MonitoringId makes Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        private void ValidateMonitoringId(ResourceImportContract contract, Dictionary<string, Guid> monitoringIdWithResourceId)
        {
            foreach (var device in contract.Devices)
            {
                if (monitoringIdWithResourceId.ContainsKey(device.MonitoringId))
                {
                    device.ResourceId = monitoringIdWithResourceId[device.MonitoringId];
                }
            }
        }

        /// <summary>
        /// Resolves each organogram's radio channel, symbol and department station from names to
        /// Ids, then saves it with its own awaited Edit call, one after another.
        /// </summary>
        private async Task ConnectSectionAbbreviation(List<PredefinedOrganogramImportContract> predefinedOrganogramsContract, IList<Symbol> symbols,
            IList<RadioChannel> radioChannels, IList<DepartmentStation> departmentStations)
        {
            foreach (var contract in predefinedOrganogramsContract)
            {
                // Names are matched exactly and case-sensitively. If no channel matches,
                // RadioChannelId keeps whatever value the contract already had.
                var radioChannel = radioChannels.Where(o => o.Name == contract.RadioChannelName).FirstOrDefault();
                if (radioChannel != null)
                    contract.RadioChannelId = radioChannel.Id;

                var symbol = symbols.Where(o => o.SymbolName == contract.SymbolName).FirstOrDefault();
                if (symbol != null)
                    contract.SymbolId = symbol.Id;
                else
                {
                    // When no symbol has the given name, the sector symbol template is used if it
                    // is in the list. Otherwise SymbolId is left unchanged.
                    var symbolTemplate = symbols.Where(o => o.Id == SymbolsIds.SectorSymbolTemplateId).FirstOrDefault();
                    if (symbolTemplate != null)
                        contract.SymbolId = symbolTemplate.Id;
                }

                // An empty station name leaves DepartamentStationId as it is. A name with no match
                // sets it to null, because the Guid? cast makes FirstOrDefault return null rather
                // than Guid.Empty.
                if (!string.IsNullOrEmpty(contract.DepartamentStationName))
                    contract.DepartamentStationId = departmentStations.Where(o => o.Name == contract.DepartamentStationName).Select(o => (Guid?)o.Id).FirstOrDefault();

                await predefinedOrganogramService.Edit(contract);
            }
        }
    }
}
