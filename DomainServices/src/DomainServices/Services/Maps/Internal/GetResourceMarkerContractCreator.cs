/*
 * Turns resource marker DTOs into marker contracts. Each contract carries a telemetry contract
 * built from the DTO's telemetry fields and the id of the default symbol for the DTO's service
 * type. The default-symbol lookup is fetched once per call and shared by every DTO in the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common;

using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Symbols;
using DomainServices.Settings.AppSettings;

namespace DomainServices.Services.Maps.Internal
{
    class GetResourceMarkerContractCreator : IGetResourceMarkerContractCreator
    {
        private readonly IResourceTelemetryContractCreator resourceTelemetryContractCreator;
        private readonly IAppSettingsProvider appSettingsProvider;
        private readonly ISelectableSymbolService selectableSymbolService;

        public GetResourceMarkerContractCreator(
            IResourceTelemetryContractCreator resourceTelemetryContractCreator,
            IAppSettingsProvider appSettingsProvider,
            ISelectableSymbolService selectableSymbolService
        )
        {
            this.resourceTelemetryContractCreator = resourceTelemetryContractCreator;
            this.appSettingsProvider = appSettingsProvider;
            this.selectableSymbolService = selectableSymbolService;
        }

        public async Task<IEnumerable<GetResourceMarkerContract>> Create(IEnumerable<ResourceMarkerDto> dtos)
        {
            // Awaited once before the projection because the Select lambda is synchronous, and the
            // result is reused for every DTO.
            var defaultSymbols = await this.selectableSymbolService.GetDefaultResourceSymbolsDict(false);

            // ToList builds every contract now, so telemetry contracts are not created again each
            // time the caller enumerates the result.
            return dtos
                .Select(dto =>
                {
                    ResourceTelemetryContract resourceTelemetry = this.resourceTelemetryContractCreator.Create(dto.TelemetryId, dto.HasAlarmState, dto.Roll, dto.Pitch, dto.Yaw, dto.TelemetryDataJson);

                    // When the dictionary holds no symbol for the DTO's service type, the
                    // conditional access yields a null symbol id instead of throwing.
                    return new GetResourceMarkerContract(dto, resourceTelemetry, defaultSymbols.GetValueOrDefault(dto.ServiceType)?.Id);
                })
                .ToList();
        }

    }
}
