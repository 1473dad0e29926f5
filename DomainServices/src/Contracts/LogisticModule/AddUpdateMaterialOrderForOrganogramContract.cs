/*
 * Carries the fields for creating or updating a material order tied to an organogram area. IsValid
 * checks the fields and reports only the first problem it finds.
 */
using System;

namespace Contracts.LogisticModule
{
    public class AddUpdateMaterialOrderForOrganogramContract
    {
        public Guid? Id { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public double Quantity { get; set; }
        public double? OrganogramStockQuantity { get; set; }

        public bool IsValid(out string error)
        {
            error = string.Empty;

            // A null Id marks a new order, and only then must a non-empty area id be given.
            // Updates may leave OrganogramAreaId empty.
            if (Id is null && (OrganogramAreaId is null || OrganogramAreaId == Guid.Empty))
            {
                error = "OrganogramAreaId is required when creating a new order.";
                return false;
            }

            if (PredefinedMaterialId == Guid.Empty)
            {
                error = "PredefinedMaterialId is required.";
                return false;
            }

            // Zero and negative quantities are rejected. Checks stop at the first failure, so
            // error holds one message and stays empty on success.
            if (Quantity <= 0)
            {
                error = "Quantity must be greater than zero.";
                return false;
            }
            
            return true;
        }
    }
}
