/*
 * Carries the form input for one contact of a landmark object and implements the form input and
 * CSV import interfaces, holding a nullable CSV row number. UpdateEntity copies this input onto an
 * existing contact entity. It always copies the type and notes, then copies either the department
 * name or the person's title, names, function and archive file, depending on ContactType.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactFormContract :
        IFormInputContract, ICsvImportContractWithRowNumber
    {
        public Guid? Id { get; set; }
        public Guid LandmarkObjectId { get; set; }
        public LandmarkObjectContactTitleEnum? Title { get; set; }
        public EnumContract<LandmarkObjectContactTitleEnum>? TitleEnumContract => Title.HasValue ? new EnumContract<LandmarkObjectContactTitleEnum>(Title.Value) : null;
        public LandmarkObjectContactTypeEnum ContactType { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Name { get; set; }
        public string? Function { get; set; }
        public string? Notes { get; set; }
        public Guid? DocumentArchiveFileId { get; set; }
        public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }
        public List<LandmarkObjectContactEntryFormContract>? LandmarkObjectContactEntries { get; set; }
        public string? DefaultBusinessPhone { get; set; }
        public int? CsvImportFileRowNumber { get; set; }


        /// <summary>
        /// Always returns a contract built from Guid.Empty, whatever the form holds, so every
        /// instance yields the same unique value.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
         => new UniqueValueContract(Guid.Empty);
        /// <summary>
        /// Changes the given entity in place and returns nothing. Fields that belong to the other
        /// contact type are left as they were. For example, turning a person into a department sets
        /// Name but keeps the entity's FirstName and LastName.
        /// </summary>
        public void UpdateEntity(LandmarkObjectContact entity)
        {
            entity.ContactType = ContactType;
            entity.Notes = Notes;

            var landmarkObjectContactEntries = LandmarkObjectContactEntries?
                .SelectMany(x => x.EntryValues.Select(e => new LandmarkObjectContactEntry
                {
                    ContactEntryType = x.ContactEntryType,
                    EntryValue = e.EntryValue
                }))
                .Where(x => !string.IsNullOrEmpty(x.EntryValue));


            // A department takes only Name. A ContactType that is neither Department nor Person
            // changes only the contact type and notes.
            if (ContactType == LandmarkObjectContactTypeEnum.Department)
            {
                entity.Name = Name;

                landmarkObjectContactEntries = landmarkObjectContactEntries?
                    .Where(x => x.ContactEntryType != LandmarkObjectContactEntryTypeEnum.EmailBusiness
                     && x.ContactEntryType != LandmarkObjectContactEntryTypeEnum.PhoneBusiness);


            }
            else if (ContactType == LandmarkObjectContactTypeEnum.Person)
            {
                // A person takes title, first and last name and function, but not Name.
                entity.Title = Title;
                entity.FirstName = FirstName;
                entity.LastName = LastName;
                entity.Function = Function;

                // The archive file id and category are copied together, and only for persons; null
                // values clear the entity's values.
                entity.DocumentArchiveFileId = DocumentArchiveFileId;
                entity.DocumentArchiveFileCategory = DocumentArchiveFileCategory;
            }
        }
    }
}
