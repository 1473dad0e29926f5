/*
 * Converts a single requested material line between the RequestedMaterials entity and a contract,
 * and validates it. MaterialRequestContract builds one of these per entity material and calls
 * IsValid on each.
 */
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Contracts.LogisticModule
{
    public class MaterialsRequestContract
    {
        public MaterialsRequestContract()
        {
        }
        public Guid Id { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }
        public double RequestedQuantity { get; set; }
        public DateTime RequestedDeliveryDate { get; set; }

        public MaterialsRequestContract(RequestedMaterials material)
        {
            Id = material.Id;
            PredefinedMaterialId = material.PredefinedMaterialId;
            RequestedQuantity = material.RequestedQuantity;
            // Name and unit come from the loaded predefined material, falling back to empty
            // strings and false when it is absent.
            Name = material.PredefinedMaterial?.Name ?? string.Empty;
            UnitOfMeasure = material.PredefinedMaterial?.UnitOfMeasure ?? string.Empty;
            DangerousGoods = material.PredefinedMaterial?.DangerousGoods ?? false;
            RequestedDeliveryDate = material.RequestedDeliveryDate;
        }

        /// <summary>
        /// Sets only the material id, quantity and delivery date, with both timestamps from the
        /// current UTC time; Id and the owning request are left for the caller.
        /// </summary>
        public RequestedMaterials GetEntity() 
        {
            return new RequestedMaterials()
            {
                PredefinedMaterialId = PredefinedMaterialId,
                RequestedQuantity = RequestedQuantity,
                DateModified = DateTime.UtcNow,
                DateCreated = DateTime.UtcNow,
                RequestedDeliveryDate = RequestedDeliveryDate
            };
        }

        /// <summary>
        /// Collects every error instead of stopping at the first. Example: quantity 0, no material
        /// id, a blank name and unit "kg" produce two messages joined by ", " and a false result.
        /// With a material id, Name and UnitOfMeasure are not checked.
        /// </summary>
        public bool IsValid(out string errors)
        {
            List<string> errorList = new List<string>();

            // Validate RequestedQuantity
            if (RequestedQuantity <= 0)
            {
                errorList.Add("Requested Quantity must be greater than zero.");
            }

            // Validate PredefinedMaterialId
            if (PredefinedMaterialId == Guid.Empty)
            {
                // If PredefinedMaterialId is not provided, validate Name and UnitOfMeasure
                if (string.IsNullOrWhiteSpace(Name))
                {
                    errorList.Add("Name cannot be empty or provide a Predefined Material ID.");
                }
                if (string.IsNullOrWhiteSpace(UnitOfMeasure))
                {
                    errorList.Add("Unit of Measure cannot be empty or provide a Predefined Material ID.");
                }
            }

            // Combine all errors into a single string
            errors = string.Join(", ", errorList);

            // Return true if there are no errors, otherwise false
            return errorList.Count == 0;
        }
    }
}
