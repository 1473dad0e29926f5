/*
 * Adds stock figures for one landmark (total, reserved and available) and contact details to the
 * landmark summary.
 */
namespace Contracts.LogisticModule
{
    public class InventoryLandmarkContract: MaterialsRequestLandmarkObjects
    {
        public double Quantity { get; set; }
        public double ReservedQuantity { get; set; }
        public double AvailableQuantity { get; set; }
        
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Note { get; set; }
    }
}
