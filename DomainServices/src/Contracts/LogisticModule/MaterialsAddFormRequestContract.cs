/*
 * Describes one material line on an add form: the material's identity and properties, the
 * requested quantity and delivery date, and the landmark objects offered for it, empty by default.
 */
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule
{
    public class MaterialsAddFormRequestContract
    {

        public Guid Id { get; set; }
        public Guid PredefinedMaterialId { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool DangerousGoods { get; set; }
        public double RequestedQuantity { get; set; }
        public DateTime RequestedDeliveryDate { get; set; }
        public List<MaterialsRequestLandmarkObjects> AvailableLandmarkObjects { get; set; } = new List<MaterialsRequestLandmarkObjects>();
    }
}
