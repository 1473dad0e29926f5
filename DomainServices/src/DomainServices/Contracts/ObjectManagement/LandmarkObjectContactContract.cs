/*
 * Describes one contact of a landmark object: title, names, function, notes, default business
 * phone and an optional archive file reference.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactContract
    {
        public Guid Id { get; set; }
        public LandmarkObjectContactTitleEnum? Title { get; set; }
        /// <summary>
        /// Recomputed on each read: it is null when Title is null, otherwise a new EnumContract
        /// wrapping the title value.
        /// </summary>
        public EnumContract<LandmarkObjectContactTitleEnum>? TitleEnumContract => Title.HasValue ? new EnumContract<LandmarkObjectContactTitleEnum>(Title.Value) : null;
        public LandmarkObjectContactTypeEnum ContactType { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Name { get; set; }
        public string? Function { get; set; }
        public string? Notes { get; set; }
        public string? DefaultBusinessPhone { get; set; }
        public Guid? DocumentArchiveFileId { get; set; }
        public FileCategoryEnum? DocumentArchiveFileCategory { get; set; }
    }
}
