/*
 * File location that also carries a FileCategoryEnum value for the targeted file.
 */
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class FileLocationWithCategoryContract : FileLocationContract
    {
        public FileCategoryEnum FileCategory { get; set; }
    }
}
