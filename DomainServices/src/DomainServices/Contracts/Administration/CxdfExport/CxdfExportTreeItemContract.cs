/*
 * Describes one node of the export selection tree, which can stand for a category, a section or a
 * single entity. Id falls back from EntityId to the section name to the category name, and Name
 * falls back from Description to the section's translation key to the category's. For example, a
 * node with only ImportSection set gets the enum name as Id and its translation key as Name.
 */
using System.Collections.Generic;
using Common;
using Common.Enums;

namespace DomainServices.Contracts.Administration.CxdfExport
{
    public class CxdfExportTreeItemContract
    {
        public AdminCategoryEnum? ImportCategory { get; set; }
        public ExportItemEnum? ImportSection { get; set; }
        public string EntityId { get; set; }

        public string ParentId => ImportCategory?.ToString();
        public string Description { get; set; }
        public List<CxdfExportTreeItemContract> Children { get; set; }

        public string Name => Description ?? GetImportSectionName() ?? GetImportCategoryName();
        public string Id => EntityId ?? ImportSection?.ToString() ?? ImportCategory?.ToString();

        private string GetImportCategoryName()
        {
            return ImportCategory.HasValue ? EnumHelper.GetTranslationKey(ImportCategory) : null;
        }

        private string GetImportSectionName()
        {
            return ImportSection.HasValue ? EnumHelper.GetTranslationKey(ImportSection) : null;
        }
    }
}
