/*
 * Creates a CommunicationDevice_Edit event for each CommunicationDevice entity, with each contract
 * filled from its entity through the base class's default steps, with no include paths and no
 * reordering.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

internal class CommunicationDeviceSynchronizationEventCreator(IRepository<CommunicationDevice> repository)
	: AdministrativeEntityGenericSynchronizationEventCreator<CommunicationDevice, CommunicationDeviceFormInputContract>(
			repository,
			SynchronizationCreatorOrderEnum.Administration_CommunicationDevice, SynchronizationEventCategory.CommunicationDevice,
			SynchronizationEventType.CommunicationDevice_Edit),
		ICommunicationDeviceSynchronizationEventCreator;
