/*
 * Decides whether a change to a landmark object should be pushed to hospital clients, and if so
 * sends a HospitalChangedEvent that carries that one object id and the action type. Deletes are
 * sent without loading anything. Other actions reload the object with its type and rescue data,
 * then compare it with the optional snapshot of its previous state that the caller passes in.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.ObjectManagement;

public class LandmarkObjectNotificationService : ILandmarkObjectNotificationService
{
    private readonly IRepository<LandmarkObject> landmarkObjectRepository;
    private readonly IHospitalClientNotifier hospitalClientNotifier;

    public LandmarkObjectNotificationService(IRepository<LandmarkObject> landmarkObjectRepository, IHospitalClientNotifier hospitalClientNotifier)
    {
        this.landmarkObjectRepository = landmarkObjectRepository;
        this.hospitalClientNotifier = hospitalClientNotifier;
    }

    public async Task SendNotificationToClients(Guid landmarkObjectId, ActionTypeEnum actionTypeEnum, LandmarkObjectNotificationValidationContract validationContract = null)
    {
        // The short-circuit matters: for Delete the object is never loaded, so
        // ShouldSendNotification is only reached for other actions.
        if (actionTypeEnum == ActionTypeEnum.Delete || await ShouldSendNotification(landmarkObjectId, validationContract))
        {
            var changedEvent = new HospitalChangedEvent
            {
                LandmarkObjectId = new List<Guid> { landmarkObjectId },
                ActionType = actionTypeEnum
            };

            await hospitalClientNotifier.HospitalChanged(changedEvent);
        }
    }

    private async Task<bool> ShouldSendNotification(Guid landmarkObjectId, LandmarkObjectNotificationValidationContract validationContract)
    {
        var landmarkObject = await landmarkObjectRepository.GetSingleByIdAsync(landmarkObjectId, "LandmarkObjectType", "LandmarkObjectRescue");

        // Objects whose current system type is Hospital are always announced.
        if (landmarkObject.LandmarkObjectType.SystemType == SystemLandmarkObjectTypeEnum.Hospital)
        {
            return true;
        }

        // Past the Hospital check this starts as true, and it stays true unless the branch below
        // replaces it.
        var prevoiusNotHospital = landmarkObject.LandmarkObjectType.SystemType != SystemLandmarkObjectTypeEnum.Hospital;
        // With a null contract the null-conditional yields null, so this is true. Comparisons such
        // as validationContract?.PreviousSitting > 0 then evaluate to false.
        var previousWithoutRescueInfo = validationContract?.PrevoiusCareLevel == null;

        if (previousWithoutRescueInfo)
        {
            if (validationContract?.PreviousSitting > 0 || validationContract?.PrevoiusCareLevel > 0)
            {
                previousWithoutRescueInfo = false;
            }
        }

        if (previousWithoutRescueInfo)
        {
            // Example: if validationContract is null, this becomes false, and the result then
            // depends only on currentWithRescue.
            prevoiusNotHospital = validationContract?.PreviousWheelchair > 0;
        }

        // Counts as rescue data when a care level is set or any of sitting, lying or wheelchair is
        // above zero.
        var currentWithRescue = landmarkObject.LandmarkObjectRescue != null && (landmarkObject.LandmarkObjectRescue.CareLevel != null || landmarkObject.LandmarkObjectRescue.Sitting > 0 || landmarkObject.LandmarkObjectRescue.Lying > 0 || landmarkObject.LandmarkObjectRescue.Wheelchair > 0);
        var prevoiusHospital = validationContract?.PrevoiusSystemType == SystemLandmarkObjectTypeEnum.Hospital;

        return prevoiusHospital || prevoiusNotHospital || currentWithRescue;
    }
}
