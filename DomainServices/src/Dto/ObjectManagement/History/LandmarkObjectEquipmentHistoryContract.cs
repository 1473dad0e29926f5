namespace Dto.ObjectManagement.History
{
    /// <summary>
    /// History record in the gate model. Unlike the other history contract, it carries the
    /// equipment id and SiteId itself.
    /// </summary>
    public class LandmarkObjectEquipmentHistoryContract
    {
        /// <summary>
        /// Nullable, so a record can be sent before it has an id.
        /// </summary>
        public Guid? Id { get; set; }
        
        /// <summary>
        /// Ilosc ktora bylo na obiekcie
        /// </summary>
        public decimal SuppliedValueBefore { get; set; }

        /// <summary>
        /// Ilosc ktora zostala po akcji
        /// </summary>
        public decimal SuppliedValueAfter { get; set; }

        /// <summary>
        /// Notka do zdarzenia
        /// </summary>
        public string? Note { get; set; }

        public DateTime DateChanged { get; set; }
        public Guid LandmarkObjectEquipmentId { get; set; }
        public Guid SiteId { get; set; }
    }
}
