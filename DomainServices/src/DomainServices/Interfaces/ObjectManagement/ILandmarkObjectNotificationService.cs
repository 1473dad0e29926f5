/*
 * Contract for notifying clients about an action on one landmark object, with an optional
 * validation contract that defaults to null.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectNotificationService
{
    Task SendNotificationToClients(Guid landmarkObjectId, EntityEnums.ActionTypeEnum actionTypeEnum, LandmarkObjectNotificationValidationContract validationContract = null);
}
