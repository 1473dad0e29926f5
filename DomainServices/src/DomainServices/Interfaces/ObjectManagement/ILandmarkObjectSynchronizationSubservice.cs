/*
 * Contract for publishing synchronization events for each part of a landmark object: base data,
 * contacts, documents, fire department, hazards, rescue, preventive FP, tasks and equipment. Every
 * method takes the affected entity id, a timestamp and a site Guid; create and update methods also
 * take the saved contract, while delete methods take only id, date and site. Rescue, preventive FP
 * and tasks have create and update events but no delete event. Task events also carry the
 * attachment add result.
 */
using Dto.ObjectManagement;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Contracts.ObjectManagement.Tasks;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectSynchronizationSubservice
{
    /// <summary>
    /// Create events take dateCreated, update events dateModified and delete events dateDeleted, so
    /// each event carries the date of its own kind of change.
    /// </summary>
    Task PublishCreateBaseDataEvent(LandmarkObjectInputContract addBaseDataContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdateBaseDataEvent(LandmarkObjectInputContract updateBaseDataContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteBaseDataEvent(Guid id, DateTime dateDeleted, Guid siteId);
    Task PublishCreateContactEvent(LandmarkObjectContactFormContract addContactDataContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdateContactEvent(LandmarkObjectContactFormContract updateContactDataContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteContactEvent(Guid id, DateTime dateDeleted, Guid siteId);
    Task PublishCreateDocumentEvent(LandmarkObjectDocumentAddContract addDocumentContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdateDocumentEvent(LandmarkObjectDocumentEditContract updateDocumentContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteDocumentEvent(Guid id, DateTime dateDeleted, Guid siteId);
    Task PublishCreateFireDepartmentEvent(LandmarkObjectFireDepartmentContract addFireDepartmentDataContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdateFireDepartmentEvent(LandmarkObjectFireDepartmentContract updateFireDepartmentDataContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteFireDepartmentEvent(Guid id, DateTime dateDeleted, Guid siteId);
    Task PublishCreateHazardEvent(LandmarkObjectHazardContract addHazardDataContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdateHazardEvent(LandmarkObjectHazardContract updateHazardDataContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteHazardEvent(Guid id, DateTime dateDeleted, Guid siteId);
    Task PublishCreateRescueEvent(LandmarkObjectRescueAddEditContract addRescueDataContract, Guid id, DateTime dateCreated, Guid siteId);
    /// <summary>
    /// Named PublishUpdateRescuevent as it stands; it is the rescue update event, taking the same
    /// add/edit contract as the create event.
    /// </summary>
    Task PublishUpdateRescuevent(LandmarkObjectRescueAddEditContract updateRescueDataContract, Guid id, DateTime dateModified, Guid siteId);
    /// <summary>
    /// Both preventive FP events take the same contract type for create and update.
    /// </summary>
    Task PublishCreatePreventiveFpEvent(LandmarkObjectPreventiveFPContract savePreventiveFpDataContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishUpdatePreventiveFpEvent(LandmarkObjectPreventiveFPContract savePreventiveFpDataContract, Guid id, DateTime dateModified, Guid siteId);
    /// <summary>
    /// Task events need the LandmarkObjectManagerTaskAttachmentAddResultContract, which the
    /// attachment subservice's Add returns, so that Add runs before the event is published.
    /// </summary>
    Task PublishCreateTaskEvent(LandmarkObjectManagerTaskFormInputContract saveDataContract, LandmarkObjectManagerTaskAttachmentAddResultContract addAttachmentResultContract, Guid id, DateTime dateCreated, Guid siteId);
    /// <summary>
    /// Equipment names its update event Edit and uses one add/edit contract for both create and
    /// edit.
    /// </summary>
    Task PublishCreateEquipmentEvent(AddEditLandmarkObjectEquipmentContract addEquipmentContract, Guid id, DateTime dateCreated, Guid siteId);
    Task PublishEditEquipmentEvent(AddEditLandmarkObjectEquipmentContract editLandmarkObjectEquipmentContract, Guid id, DateTime dateModified, Guid siteId);
    Task PublishDeleteEquipmentEvent(Guid id, DateTime dateDeleted, Guid siteId);
    /// <summary>
    /// The last parameter is named siteIds but is a single Guid like the site parameter of every
    /// other method.
    /// </summary>
    Task PublishUpdateTaskEvent(LandmarkObjectManagerTaskFormInputContract saveDataContract, LandmarkObjectManagerTaskAttachmentAddResultContract addAttachmentResultContract, Guid id, DateTime dateModified, Guid siteIds);
}
