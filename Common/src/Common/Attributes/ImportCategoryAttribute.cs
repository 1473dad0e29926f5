using Common.Enums;
using System;

namespace Common.Attributes
{
    /// <summary>
    /// Atribut, ktorý definuje klasifikáciu exportnej entity k importnej kategórií.
    /// Každá exportná entita MUSÍ obsahovať tento atribút, pokiaľ je súčasťou každého exportu!
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ImportCategoryAttribute : Attribute
    {
        /// <summary>
        /// Readonly field, so the category can only be set through the constructor.
        /// </summary>
        public readonly AdminCategoryEnum AdminCategoryEnum;
        /// <summary>
        /// A target can carry at most one category.
        /// </summary>
        public ImportCategoryAttribute(AdminCategoryEnum adminCategoryEnum)
        {
            AdminCategoryEnum = adminCategoryEnum;
        }
    }
}
