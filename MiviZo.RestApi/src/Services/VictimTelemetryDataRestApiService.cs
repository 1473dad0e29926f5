/*
 * Serves victim telemetry to the REST layer, where each record is keyed by a telemetry id string
 * and stores its rows as one JSON text. Writes enter through AddOrUpdateByTelemetryId, which
 * routes to Add or Update. Both of those pass a domain contract to the victim telemetry domain
 * service and then call SendNotification, which informs every linked victim that has a mission.
 * Reads query the repository directly and turn the stored JSON back into row contracts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Common;
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.Common;
using MiviZo.RestApi.Interfaces;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Telemetry;
using MediatR;
using DomainServices.Notifications.Markers;
using DomainServices.Interfaces.Notifiers;
using DomainModel.ChangeEvents;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Services
{
	public class VictimTelemetryDataRestApiService : BaseTelemetryDataRestApiService, IVictimTelemetryDataRestApiService
	{
		private readonly IRepository<VictimTelemetryData> victimTelemetryDataRepository;
		private readonly IVictimTelemetryDataService victimTelemetryDataService;
		private readonly IVictimTelemetryContractCreator victimTelemetryContractCreator;
		private readonly IVictimWithTelemetryQueryProvider victimWithTelemetryQueryProvider;
		private readonly IVictimClientNotifier victimClientNotifier;
		private readonly IMediator mediator;
		private readonly IRepository<Victim> victimRepository;

		public VictimTelemetryDataRestApiService(IRepository<VictimTelemetryData> victimTelemetryDataRepository, IVictimTelemetryDataService victimTelemetryDataService, IVictimTelemetryContractCreator victimTelemetryContractCreator, 
			IVictimWithTelemetryQueryProvider victimWithTelemetryQueryProvider, IVictimClientNotifier victimClientNotifier, IMediator mediator, IRepository<Victim> victimRepository)
		{
			this.victimTelemetryDataRepository = victimTelemetryDataRepository;
			this.victimTelemetryDataService = victimTelemetryDataService;
			this.victimTelemetryContractCreator = victimTelemetryContractCreator;
			this.victimWithTelemetryQueryProvider = victimWithTelemetryQueryProvider;
			this.victimClientNotifier = victimClientNotifier;
			this.mediator = mediator;
			this.victimRepository = victimRepository;
		}

		public async Task<OperationResultContract> AddOrUpdateByTelemetryId(string telemetryId, VictimTelemetryDataRestApiContract victimTelemetryDataContract)
		{
			// SingleOrDefaultAsync returns null when no record has this telemetry id and throws
			// when more than one does, so duplicate ids make the call fail rather than pick one.
			var entityVictimTelemetry = await victimTelemetryDataRepository.GetAll().Where(o => o.TelemetryId == telemetryId).SingleOrDefaultAsync();
			if (entityVictimTelemetry == null)
			{
				return await Add(telemetryId, victimTelemetryDataContract);
			}

			return await Update(entityVictimTelemetry, victimTelemetryDataContract);
		}

		private async Task<OperationResultContract> Add(string telemetryId, VictimTelemetryDataRestApiContract victimTelemetryDataContract)
		{
			// The incoming rows are stored whole as JSON text, and no Id is set here, unlike in
			// Update.
			var telemetryDataJson = Common.JsonHelper.ToJson(victimTelemetryDataContract.Data);
			var newVictimTelemetryDataContract = new DomainServices.Contracts.Victims.VictimTelemetryDataContract
			{
				TelemetryDataJson = telemetryDataJson,
				TelemetryId = telemetryId
			};

			// The notification is sent after the service call without looking at its result, and
			// the caller receives that result unchanged.
			var result = await victimTelemetryDataService.Add(newVictimTelemetryDataContract);

			await SendNotification(newVictimTelemetryDataContract);

			return result;
		}

		private async Task<OperationResultContract> Update(VictimTelemetryData victimTelemetryEntity, VictimTelemetryDataRestApiContract victimTelemetryDataContract)
		{
			var telemetryId = victimTelemetryEntity.TelemetryId;
			// UpdateTelemetryData, from the base class, combines the stored JSON with the incoming
			// rows, and the combined value is serialized again for the edit.
			var currentData = UpdateTelemetryData(victimTelemetryEntity.TelemetryDataJson, victimTelemetryDataContract.Data);
			var telemetryDataJson = Common.JsonHelper.ToJson(currentData);

			// The entity's own Id and TelemetryId identify which record the edit targets.
			var updatedVictimTelemetryContract = new DomainServices.Contracts.Victims.VictimTelemetryDataContract
			{
				TelemetryDataJson = telemetryDataJson,
				TelemetryId = telemetryId,
				Id = victimTelemetryEntity.Id,
			};

			// Like Add, an update publishes events and sends a client notification.
			var result = await victimTelemetryDataService.Edit(updatedVictimTelemetryContract);
			await SendNotification(updatedVictimTelemetryContract);
			return result;
		}

		public async Task<List<VictimTelemetryDataRestApiContract>> Get()
		{
			return await GetTelemetryDataForRestApi();
		}

		public async Task<VictimTelemetryDataRestApiContract> Get(string telemetryId)
		{
			// Returns null when no record matches, since FirstOrDefault on an empty list gives the
			// default.
			return (await GetTelemetryDataForRestApi(telemetryId)).FirstOrDefault();
		}

		private async Task<List<VictimTelemetryDataRestApiContract>> GetTelemetryDataForRestApi(string telemetryId = null)
		{
			var entityTelemetryDataQueryable = victimTelemetryDataRepository.GetAll();
			// A null telemetryId means no filter, so Get() returns every record.
			if (telemetryId != null)
			{
				entityTelemetryDataQueryable = entityTelemetryDataQueryable.Where(o => o.TelemetryId == telemetryId);
			}

			// The expression is used as a query projection, so each stored JSON text is
			// deserialized into a row array as the results are read.
			return await entityTelemetryDataQueryable.Select(MapToRestApiContract).ToListAsync();
		}

		/// <summary>
		/// The stored JSON rows become the contract's Data; used as a projection over the query.
		/// </summary>
		private static System.Linq.Expressions.Expression<Func<VictimTelemetryData, VictimTelemetryDataRestApiContract>> MapToRestApiContract =>
			x => new VictimTelemetryDataRestApiContract
			{
				TelemetryId = x.TelemetryId,
				Data = JsonHelper.ToObject<TelemetryDataRowRestApiContract[]>(x.TelemetryDataJson)
			};

		private async Task SendNotification(VictimTelemetryDataContract telemetryDataContract)
		{
			// Only Id, MissionId and SiteId are read for each victim; when no victim is linked to
			// this telemetry id, nothing is published or sent.
			var victims = await victimWithTelemetryQueryProvider.GetQuery(telemetryDataContract.TelemetryId).Select(w => new { Id = w.Id, MissionId = w.MissionId, SiteId = w.SiteId }).ToListAsync();
			foreach (var victim in victims)
			{
				// MissionId is nullable on the query; a matched casualty without a mission is
				// skipped.
				if (!victim.MissionId.HasValue)
				{
					continue;
				}
				// The telemetry contract is rebuilt from the same id and JSON for each victim, and
				// this event is awaited before the client notification.
				await mediator.Publish(new VictimTelemetryDataUpdated 
				{ 
					AppliesToAllMapTypes = true, 
					VictimId = victim.Id, 
					MissionId = victim.MissionId.Value, 
					SiteId = victim.SiteId,
					Telemetry = victimTelemetryContractCreator.Create(telemetryDataContract.TelemetryId, telemetryDataContract.TelemetryDataJson)
				});

				// Each victim gets its own changed event carrying a single id, so three linked
				// victims produce three client messages.
				await victimClientNotifier.VictimsChanged(new VictimChangedEvent()
					{
						ActionType = ActionTypeEnum.Update,
						MissionId = victim.MissionId.Value,
						VictimIds = new List<Guid> { victim.Id },
					}
				);
			}
		}
	} 
}
