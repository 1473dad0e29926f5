/*
 * Carries edits to a material order: material, quantity, delivery address, city and zip code,
 * contact, comment, state and requester. IsValid returns only the first failure it meets.
 */
using Enums.EntityEnums;
using System;

namespace Contracts.LogisticModule
{
    public class UpdateMaterialOrderContract
    {
        public Guid? Id { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public double Quantity { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryZipCode { get; set; }
        public string RequesterContact { get; set; }
        public string Comment { get; set; }
        public MaterialOrderState State { get; set; }
        public string RequestedBy { get; set; }

        /// <summary>
        /// Checks the material id, then quantity (0 or negative fails, so 0.5 passes), then
        /// address, then city; zip code, contact, comment, State and Id are not checked.
        /// </summary>
        public bool IsValid(out string s)
        {
            s = string.Empty;

            if (PredefinedMaterialId == Guid.Empty)
            {
                s = "PredefinedMaterialId is required.";
                return false;
            }
            if (Quantity <= 0)
            {
                s = "Quantity must be greater than zero.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(DeliveryAddress))
            {
                s = "Delivery address is required.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(DeliveryCity))
            {
                s = "Delivery city is required.";
                return false;
            }
            return true;
        }
    }
}
