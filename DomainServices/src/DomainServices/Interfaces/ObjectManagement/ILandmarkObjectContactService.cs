/*
 * Inherits the import, uniqueness, add and edit services typed on
 * LandmarkObjectContactFormContract, but not export. It adds contact listing, form data and
 * deletion for a landmark object.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.ObjectManagement
{
    public interface ILandmarkObjectContactService :
        IImportableEntityService<LandmarkObjectContactFormContract>,
        IUniqueEntityService,
        IAddableEntityService<LandmarkObjectContactFormContract>, IEditableEntityService<LandmarkObjectContactFormContract>
    {
        Task<IList<LandmarkObjectContactContract>> GetLandmarkObjectContacts(Guid landmarkObjectId);

        Task<LandmarkObjectContactsFormDataContract> GetLandmarkObjectContactsForm(Guid landmarkObjectId);

        /// <summary>
        /// deleteDate defaults to null when omitted.
        /// </summary>
        Task<OperationResultContract> DeleteLandmarkObjectContact(Guid id, DateTime? deleteDate = null);
    }
}
