/*
 * Adds and edits victim records of a mission. A batch add creates one victim per requested count
 * in each triage category, and a single add or edit maps a contract onto a victim entity. For a
 * single add or edit the code validates the contract and runs the input logic. It then attaches
 * extended properties, synchronizes injuries and writes a marker history entry, then publishes
 * synchronization events and client notifications. The shared semaphoreSlim wraps each number
 * allocation and insert, so concurrent adds that share it run those steps one at a time. Each
 * insert also publishes an AddVictimNotification through MediatR, with mission, transport and
 * hospital external ids resolved by SendVictimToGrpcService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Entitites;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Administration.ExtendedProperties;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Victims;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Administration.ExtendedProperties;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Victims
{
	internal partial class VictimService : IVictimService
	{
		/// <summary>
		/// Creates victims in bulk from per-triage counts, and all of them share the base data,
		/// gender/age and triage date. For example, TC1=2 and Dead=1 with the rest zero gives two
		/// First victims and one Dead victim. Entries in multipleVictimsSynchronizationInfo are
		/// removed as they are used, so the caller's list shrinks and each synchronized id and
		/// number is applied at most once.
		/// </summary>
		private async Task<AddMultipleVictimsResultContractWithSyncParams> AddMultipleAsync(AddMultipleVictimsBaseDataContract baseData, AddMultipleVictimsTriageDataContract triageData, VictimGenderAgeEnum? genderAge, DateTime triageDate, List<VictimForAddMultipleSynchronizationContract> multipleVictimsSynchronizationInfo, DateTime? createdDate = null)
		{
			// Maps each triage category to the number of victims requested for it. A zero or
			// negative count adds nothing because the inner loop never runs.
			var victimsToAdd = new Dictionary<VictimTriageEnum, int>
			{
				{ VictimTriageEnum.First, triageData.TC1 },
				{ VictimTriageEnum.Second, triageData.TC2 },
				{ VictimTriageEnum.Third, triageData.TC3 },
				{ VictimTriageEnum.Fourth, triageData.TC4 },
				{ VictimTriageEnum.Dead, triageData.Dead },
				{ VictimTriageEnum.None, triageData.Unknown },
				{ VictimTriageEnum.Involved, triageData.Involved },
				{ VictimTriageEnum.PsychosocialSupport, triageData.PsychosocialSupport },
			};

			// Every victim in the batch gets the same collection point triage, the first id the
			// query returns. It is null when none exist.
			var triageLocationId = victimTriageLocationDictionary.GetAll().Select(s => (Guid?)s.Id).FirstOrDefault();
			var addedVictims = new List<VictimForAddMultipleSynchronizationContract>();
			// The logic here is to add n victims for each triage with the same parameters as base data
			foreach (var (triage, count) in victimsToAdd)
			{
				for (var i = 0; i < count; i++)
				{
					try
					{
						// The semaphore is held for a single victim's number allocation, insert,
						// marker entry and notification. It is released in the finally block even
						// when one of these throws.
						await semaphoreSlim.WaitAsync();
						var addedVictim = new Victim
						{
							SectorId = baseData.SectorId,
							MissionId = baseData.MissionId,
							IsContaminationBiological = baseData.ContaminationBio,
							IsContaminationChemical = baseData.ChemicalContamination,
							IsContaminationRadiation = baseData.ContaminationRadiation,
							HasBurnsOfDegree1 = baseData.Burn,
							TriageEnum = triage,
							TriageDate = triageDate,
							CollectionPointTriageId = triageLocationId,
							GenderAgeEnum = genderAge,
						};

						if (createdDate is not null)
						{
							addedVictim.DateCreated = createdDate.Value;
						}

						// A synchronized entry matches on triage and gender/age. Because genderAge
						// is fixed for the whole call, only the triage decides which entry is
						// taken.
						var victimSynchronizationInfo = multipleVictimsSynchronizationInfo?.FirstOrDefault(x => triage == x.TriageType && genderAge == x.GenderAge);

						if (victimSynchronizationInfo != null)
						{
							addedVictim.Id = victimSynchronizationInfo.Id;
							addedVictim.Number = victimSynchronizationInfo.Number;
							// Removing the consumed entry lets the next victim of the same triage
							// pick up the next synchronized entry instead of reusing this one.
							multipleVictimsSynchronizationInfo!.Remove(victimSynchronizationInfo!);
						}
						else
						{
							// Without synchronization info a fresh number is drawn with no prefix.
							// A null MissionId becomes Guid.Empty here.
							addedVictim.Number = victimNumberSubservice.GetNextVictimNumber(null, baseData.MissionId.GetValueOrDefault());
						}

						// The id returned by the repository is written back to the entity, so the
						// marker entry, the result list and the notification all use the stored
						// id.
						var victimId = await victimRepository.AddAsync(addedVictim);
						addedVictim.Id = victimId;
						await victimMarkerSubservice.AddMarkerHistoryEntryAsync(victimId, false);
						addedVictims.Add(new VictimForAddMultipleSynchronizationContract
						{
							Id = victimId,
							Number = addedVictim.Number,
							GenderAge = addedVictim.GenderAgeEnum,
							TriageType = triage,
						});

						await SendVictimToGrpcService(addedVictim);
					}
					finally
					{
						semaphoreSlim.Release();
					}
				}
			}

			// Result
			var result = new AddMultipleVictimsResultContractWithSyncParams
			{
				AddedVictims = addedVictims,
				TriageDate = triageDate,
				FirstTriageVictimsCount = triageData.TC1,
				SecondTriageVictimsCount = triageData.TC2,
				ThirdTriageVictimsCount = triageData.TC3,
				FourthTriageVictimsCount = triageData.TC4,
				InvolvedVictimsCount = triageData.Involved,
				DeadVictimsCount = triageData.Dead,
				NoneTriageVictimsCount = triageData.Unknown,
				PsychosocialSupportVictimsCount = triageData.PsychosocialSupport,
				TotalVictimsCount = triageData.TC1 + triageData.TC2 + triageData.TC3 + triageData.TC4 + triageData.Involved + triageData.Dead + triageData.Unknown + triageData.PsychosocialSupport,
			};
			// The counts echo the requested triage numbers rather than counting the inserts. With
			// the example above, TotalVictimsCount is 3 and AddedVictims holds three entries.
			return result;
		}

		public Task<IEnumerable<GetSectorsContract>> GetSectors(Guid? missionId)
		{
			return victimFormSubservice.GetSectors(missionId);
		}

		public Task<Guid?> GetVictimIdByExternalId(string externalId)
		{
			// Wraps the synchronous repository lookup in a task. It yields null when no victim has
			// that external id, and the first match when several do.
			return Task.Run(() => victimRepository.GetFirstOrDefault(v => v.ExternalId == externalId)?.Id);
		}

		/// <summary>
		/// Validates the contract and applies the input logic outside the transaction, then creates
		/// the victim inside a transaction scope. It publishes events and notifications, commits,
		/// and finally reads the report data for the new victim.
		/// </summary>
		public async Task<AddSingleVictimResultContract> AddSingleAsync(AddSingleVictimContract contract, DateTime? dateCreated = null)
		{
			if (contract == null)
			{
				throw new ArgumentNullException(nameof(contract));
			}

			victimValidationSubservice.ValidateInputContract(contract, contract.MissionId);
			victimInputLogicSubservice.ExecuteVictimInputLogic(contract);
			// The scope is disposed at the end of the method. If anything throws before
			// CommitAsync, the work inside it is not committed.
			using var scope = dataContextProvider.CreateTransactionScope();
			Victim addedVictim;
			SingleVictimReportDataContract? victimsReportData;
			try
			{
				await semaphoreSlim.WaitAsync();
				// A number is allocated only when the caller supplied none. It is done inside the
				// semaphore so that no other add holding the semaphore allocates at the same
				// moment.
				if (contract.Number is null)
				{
					contract.Number = victimNumberSubservice.GetNextVictimNumber(contract.NumberPrefix, contract.MissionId);
				}

				addedVictim = contract.ToEntity();
				if (dateCreated is not null)
				{
					addedVictim.DateCreated = dateCreated.Value;
				}

				// Any extended properties produced by ToEntity are replaced by the list built from
				// the contract below.
				addedVictim.ExtendedProperties = new List<EntityExtendedProperty>();
				foreach (var item in contract.ExtendedProperties)
				{
					var prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);

					// A property id that is not yet known creates a new property definition for
					// Victim from the contract's name and possible values.
					if (prop is null)
					{
						await extendedPropertyServices.Add(new ExtendedPropertyFormInputContract()
						{
							Id = item.PropertyId,
							Name = item.Name,
							PossibleValues = item.PossibleValues.ToList(),
							Type = typeof(Victim),
						}, null);

						// The re-read relies on extendedPropertyServices.Add having kept the given Id. If it did not,
						// prop stays null here.
						prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);
					}

					addedVictim.ExtendedProperties.Add(new EntityExtendedProperty
					{
						Property = prop,
						Value = item.Value,
					});
				}

				await victimRepository.AddAsync(addedVictim);
			}
			finally
			{
				semaphoreSlim.Release();
			}

			// Synchronize injuries
			victimInjuryService.SynchronizeVictimInjuries(addedVictim.Id, contract.Injuries);

			// A victim that comes out of the mapping already deleted gets no marker entry, events
			// or notifications, but it is still committed.
			if (!addedVictim.DeleteDate.HasValue)
			{
				// Notify subscribers
				var mission = await missionRepository.GetSingleByIdAsync(contract.MissionId, includePropertyPaths: "MissionAsOrganogramArea");
				await victimMarkerSubservice.AddMarkerHistoryEntryAsync(addedVictim.Id, true);
				await victimSynchronizationSubservice.PublishCreateSingleVictimEvent(contract, addedVictim.Id, contract.MissionId, addedVictim.DateCreated, addedVictim.SiteId);
				// When the mission is an organogram area of another mission, that parent mission
				// receives its own create event and client notification as well.
				if (mission.MissionAsOrganogramArea != null)
				{
					await victimSynchronizationSubservice.PublishCreateSingleVictimEvent(contract, addedVictim.Id, mission.MissionAsOrganogramArea.MissionId!.Value, addedVictim.DateCreated, addedVictim.SiteId);
				}

				await SendVictimToGrpcService(addedVictim);
				await victimClientNotifier.VictimsChanged(new VictimChangedEvent() { MissionId = contract.MissionId, ActionType = ActionTypeEnum.Add, VictimIds = new List<Guid>() { addedVictim.Id } });
				if (mission.MissionAsOrganogramArea != null)
				{
					await victimClientNotifier.VictimsChanged(new VictimChangedEvent() { MissionId = mission.MissionAsOrganogramArea.MissionId!.Value, ActionType = ActionTypeEnum.Add, VictimIds = new List<Guid>() { addedVictim.Id } });
				}
			}

			// Commit happens after the events and notifications above have been sent. The report
			// data is read only after the commit.
			await scope.CommitAsync();
			victimsReportData = await victimsReportSubservice.GetVictimsReportData(addedVictim.Id);

			return new AddSingleVictimResultContract()
			{
				VictimId = addedVictim.Id,
				VictimsReportData = victimsReportData,
			};
		}

		/// <summary>
		/// Updates a victim in the same way as EditSingleAsync, without the organogram-area events
		/// and notifications, and returns the victim's report data. It does not take the semaphore.
		/// </summary>
		public async Task<AddSingleVictimResultContract> EditSingleAndGetDataAsync(EditSingleVictimContract contract, DateTime? dateModified = null)
		{
			if (contract == null)
			{
				throw new ArgumentNullException(nameof(contract));
			}

			using var scope = dataContextProvider.CreateTransactionScope();

			// A null contract id becomes Guid.Empty for the lookup.
			var victim = await victimRepository.GetSingleByIdAsync(contract.Id.GetValueOrDefault(), includePropertyPaths: new[]
			{
				"Parameters",
				"ExtendedProperties.Property"
			});

			// Validation uses the mission stored on the victim, not a mission id from the
			// contract.
			victimValidationSubservice.ValidateInputContract(contract, victim.MissionId!.Value);
			victimInputLogicSubservice.ExecuteVictimInputLogic(contract);

			if (contract.CollectionPointTriageId != null)
			{
				// The snapshot is taken before FillEntity, so victim.TriageEnum still holds the
				// old triage and the history records the change from old to new.
				victimTriageHistoryService.TakeTriageHistorySnapshot(victim.Id, victim.TriageEnum, (VictimTriageEnum)contract.Triage!, (Guid)contract.CollectionPointTriageId!, contract.TriageDate!.Value);
			}

			contract.FillEntity(victim);
			if (dateModified is not null)
			{
				victim.DateModified = dateModified.Value;
			}

			foreach (var item in contract.ExtendedProperties)
			{
				// Values of properties the victim already has are updated in place. Properties
				// missing from the contract are left unchanged and are not removed.
				var old = victim.ExtendedProperties.FirstOrDefault(p => p.Property.Id == item.PropertyId);

				if (old is not null)
				{
					old.Value = item.Value;
				}
				else
				{
					var prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);
					victim.ExtendedProperties.Add(new EntityExtendedProperty()
					{
						Property = prop,
						Value = item.Value,
					});
				}
			}

			await victimRepository.UpdateAsync(victim);

			// Sync injuries
			victimInjuryService.SynchronizeVictimInjuries(victim.Id, contract.Injuries);

			await victimMarkerSubservice.AddMarkerHistoryEntryAsync(victim.Id, true);
			await victimSynchronizationSubservice.PublishEditSingleVictimEvent(contract, victim.Id, victim.MissionId!.Value, victim.DateModified, victim.SiteId);

			await scope.CommitAsync();

			// Clients are notified only after the commit.
			await victimClientNotifier.VictimsChanged(new VictimChangedEvent() { MissionId = victim.MissionId.GetValueOrDefault(), ActionType = ActionTypeEnum.Update, VictimIds = new List<Guid>() { victim.Id } });

			var victimsReportData = await victimsReportSubservice.GetVictimsReportData(victim.Id);
			return new AddSingleVictimResultContract()
			{
				VictimId = victim.Id,
				VictimsReportData = victimsReportData,
			};
		}

		/// <summary>
		/// Resolves external ids for the victim's mission, transport resource and hospital and
		/// publishes an AddVictimNotification. Any id that is missing or empty is sent as an empty
		/// string, and ModifiedDate is the UTC time of sending.
		/// </summary>
		private async Task SendVictimToGrpcService(Victim victim)
		{
			// A mission without its own ExternalId falls back to the external id of the main ELS
			// mission in its takeover history. The result is null when neither exists.
			var missionExternalId = missionRepository
				.GetAll()
				.Where(o => o.Id == victim.MissionId)
				.Select(m => m.ExternalId != null
					? m.ExternalId
					: m.ElsMissionTakeOverHistories!.Where(o => o.IsMainElsMission).Select(o => o.Mission!.ExternalId).FirstOrDefault()!)
				.SingleOrDefault();

			// Yields null when the victim has no transport resource, since no resource row matches
			// a null id.
			var transportResourceExternalId = await missionResourceRepository.GetAll()
				.Where(x => x.Id == victim.TransportResourceId)
				.Select(o => o.Resource!.ExternalId)
				.SingleOrDefaultAsync();
			var hospital = await landmarkObjectRepository.GetFirstOrDefaultAsync(x => x.Id == victim.LandmarkObjectId);

			await mediator.Publish(new AddVictimNotification
			{
				MissionId = victim.MissionId.GetValueOrDefault(),
				MissionExternalId = missionExternalId ?? string.Empty,
				ModifiedDate = DateTime.UtcNow,
				Number = victim.Number.ToString(),
				TransportResourceId = victim.TransportResourceId.GetValueOrDefault(),
				TransportResourceExternalId = !string.IsNullOrEmpty(transportResourceExternalId) ? transportResourceExternalId : string.Empty,
				HospitalObjectId = victim.LandmarkObjectId.GetValueOrDefault(),
				HospitalObjectExternalId = hospital?.ExternalId ?? string.Empty,
			});
		}

		/// <summary>
		/// Edits a victim within a transaction and publishes edit events and client notifications.
		/// These go to the victim's mission and also to the parent mission when it is an organogram
		/// area, and the method returns success.
		/// </summary>
		public async Task<OperationResultContract> EditSingleAsync(EditSingleVictimContract contract, DateTime? dateModified = null)
		{
			if (contract == null)
			{
				throw new ArgumentNullException(nameof(contract));
			}

			using var scope = dataContextProvider.CreateTransactionScope();

			// Mission and MissionAsOrganogramArea are loaded here so the parent mission can be
			// reached below without another query.
			var victim = await victimRepository.GetSingleByIdAsync(contract.Id.GetValueOrDefault(), includePropertyPaths: new[]
			{
				"Parameters",
				"ExtendedProperties.Property",
				"Mission",
				"Mission.MissionAsOrganogramArea",
			});

			victimValidationSubservice.ValidateInputContract(contract, victim.MissionId!.Value);
			victimInputLogicSubservice.ExecuteVictimInputLogic(contract);

			if (contract.CollectionPointTriageId != null)
			{
				victimTriageHistoryService.TakeTriageHistorySnapshot(victim.Id, victim.TriageEnum, (VictimTriageEnum)contract.Triage!, (Guid)contract.CollectionPointTriageId!, contract.TriageDate!.Value);
			}

			contract.FillEntity(victim);
			if (dateModified is not null)
			{
				victim.DateModified = dateModified.Value;
			}

			foreach (var item in contract.ExtendedProperties)
			{
				var old = victim.ExtendedProperties.FirstOrDefault(p => p.Property.Id == item.PropertyId);

				if (old is not null)
				{
					old.Value = item.Value;
				}
				else
				{
					var prop = extendedPropertyRepository.GetFirstOrDefault(p => p.Id == item.PropertyId);
					victim.ExtendedProperties.Add(new EntityExtendedProperty()
					{
						Property = prop,
						Value = item.Value,
					});
				}
			}

			await victimRepository.UpdateAsync(victim);

			// Sync injuries
			victimInjuryService.SynchronizeVictimInjuries(victim.Id, contract.Injuries);

			await victimMarkerSubservice.AddMarkerHistoryEntryAsync(victim.Id, true);
			await victimSynchronizationSubservice.PublishEditSingleVictimEvent(contract, victim.Id, victim.MissionId!.Value, victim.DateModified, victim.SiteId);
			// The organogram parent receives a second edit event inside the transaction. The
			// matching client notification is sent after the commit.
			if (victim.Mission?.MissionAsOrganogramArea != null)
			{
				await victimSynchronizationSubservice.PublishEditSingleVictimEvent(contract, victim.Id, victim.Mission.MissionAsOrganogramArea.MissionId!.Value, victim.DateModified, victim.SiteId);
			}

			await scope.CommitAsync();

			// Notify clients
			await victimClientNotifier.VictimsChanged(new VictimChangedEvent() { MissionId = victim.MissionId.GetValueOrDefault(), ActionType = ActionTypeEnum.Update, VictimIds = new List<Guid>() { victim.Id } });
			if (victim.Mission?.MissionAsOrganogramArea != null)
			{
				await victimClientNotifier.VictimsChanged(new VictimChangedEvent() { MissionId = victim.Mission.MissionAsOrganogramArea.MissionId!.Value, ActionType = ActionTypeEnum.Update, VictimIds = new List<Guid>() { victim.Id } });
			}

			return new OperationResultContract()
			{
				Success = true,
			};
		}
	}
}
