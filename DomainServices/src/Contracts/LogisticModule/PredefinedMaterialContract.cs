/*
 * Mirrors a predefined material's id, name, unit and dangerous-goods flag, either copied from the
 * entity or set by a caller, and validates the fields a material needs.
 */
using DomainModel.Entitites;
using System;

namespace Contracts.LogisticModule
{
    public class PredefinedMaterialContract
    {
        public PredefinedMaterialContract()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException on null and copies the four fields one to one.
        /// </summary>
        public PredefinedMaterialContract(PredefinedMaterial existing)
        {
            if (existing is null)
            {
                throw new ArgumentNullException(nameof(existing));
            }
            Id = existing.Id;
            Name = existing.Name;
            UnitOfMeasure = existing.UnitOfMeasure;
            DangerousGoods = existing.DangerousGoods;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }
        /// <summary>
        /// Stops at the first failure, so a blank Name is reported before UnitOfMeasure is checked;
        /// Id and DangerousGoods are not checked.
        /// </summary>
        public bool IsValid(out string s)
        {
            s = string.Empty;
            if (string.IsNullOrWhiteSpace(Name))
            {
                s = "Name is required.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(UnitOfMeasure))
            {
                s = "Unit of measure is required.";
                return false;
            }
            return true;
        }
    }
}
