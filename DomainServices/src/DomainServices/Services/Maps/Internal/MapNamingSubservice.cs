/*
 * Picks the name a new map gets within its mission when live (undeleted) maps already use the same
 * trimmed name. Ordinary creation rejects a taken name with a validation error. Synchronized maps
 * are instead placed by creation date: later same-named maps are renamed to numbered suffixes and
 * saved, and each name produced is checked again recursively until a free one is found.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Interfaces.Maps.Internal;
using DomainModel.Entitites.Maps;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Contracts.Maps;
using Common.Exceptions;
using Common;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Maps.Internal
{
    class MapNamingSubservice : IMapNamingSubservice
    {
        private readonly IRepository<Map> mapRepository;

        public MapNamingSubservice(IRepository<Map> mapRepository)
        {
            this.mapRepository = mapRepository;
        }

        public async Task<string> CheckAndAdjustMapName(CreateMapContract contract, bool mapFromSynchronization = false, DateTime? createdDate = default)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            // A synchronized map is placed by its own creation date, so it needs one; other
            // callers use the current UTC time.
            if (mapFromSynchronization && !createdDate.HasValue)
            {
                throw new ArgumentException("You have to provide createdDate to resolve map name confilict");
            }

            // The flag is inverted, so only non-synchronized creation throws on a clash.
            // MissionId.Value throws if the contract has no mission.
            return await this.BuildNewMapNameAndAdjustExistingNames(contract.MissionId.Value, contract.Name, createdDate ?? DateTime.UtcNow, !mapFromSynchronization);
        }

        public async Task<bool> IsMapNameUniqueAsync(Guid missionId, string mapName)
        {
            string normalizedName = mapName.Trim();
            return !await this.mapRepository.AnyAsync(m => m.Name == normalizedName && m.MissionId == missionId && !m.DeleteDate.HasValue);
        }

        private static string GenerateMapNameFromNumberAndName(string name, int number) =>
            number == 0 ? name : $"{name}_{number}";

        private async Task<string> BuildNewMapNameAndAdjustExistingNames(
            Guid missionId,
            string currentName,
            DateTime currentMapCreateDate,
            bool shouldThrowExceptionIfSameName)
        {
            string normalizedName = currentName.Trim();

            // Ordered oldest first, so the loop index follows creation order.
            List<Map> orderedMapsWithSameName = await this.mapRepository
                .GetMany(m => m.Name == normalizedName && m.MissionId == missionId && !m.DeleteDate.HasValue)
                .OrderBy(a => a.DateCreated)
                .ToListAsync();

            if (!orderedMapsWithSameName.Any())
            {
                return normalizedName;
            }

            if (shouldThrowExceptionIfSameName && orderedMapsWithSameName.Any())
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(currentName),
                    ClientMessage = new TranslatedClientMessage("MapForm_MapNameIsAlreadyTaken"),
                });
            }

            int index = 0;
            string currentMapName = string.Empty;

            // When the new map predates an existing one, it takes that map's slot once, and that
            // map and every later one move one suffix up. Equal dates count the existing map as
            // older.
            foreach (Map map in orderedMapsWithSameName)
            {
                if (currentMapCreateDate < map.DateCreated)
                {
                    if (string.IsNullOrEmpty(currentMapName))
                    {
                        currentMapName = GenerateMapNameFromNumberAndName(currentName, index);
                        index++;
                    }
                    // The moved map's new name is resolved recursively with its own date and
                    // without throwing, so clashes cascade.
                    map.Name = await this.BuildNewMapNameAndAdjustExistingNames(missionId, GenerateMapNameFromNumberAndName(currentName, index), map.DateCreated, false);
                    await this.mapRepository.UpdateAsync(map);
                }

                index++;
            }

            // The new map is newer than all matches, so it takes the next slot: with one live "A",
            // the new map becomes "A_1".
            if (string.IsNullOrEmpty(currentMapName))
            {
                currentMapName = GenerateMapNameFromNumberAndName(currentName, index);
            }

            // Rechecks the chosen name itself: if an older "A_1" is already present, this call
            // returns "A_1_1".
            return await this.BuildNewMapNameAndAdjustExistingNames(missionId, currentMapName, currentMapCreateDate, false);
        }
    }
}
