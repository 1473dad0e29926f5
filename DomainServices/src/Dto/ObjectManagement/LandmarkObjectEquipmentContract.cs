using Common.Enums.EntityEnums;

namespace Dto.ObjectManagement
{
    /// <summary>
    /// Input for creating or editing the stock of one special equipment item at one landmark
    /// object.
    /// </summary>
    public class AddEditLandmarkObjectEquipmentContract
    {
        public Guid LandmarkObjectId { get; set; }
        /// <summary>
        /// Null when the request does not point at an existing equipment record on the object.
        /// </summary>
        public Guid? LandmarkObjectEquipmentId { get; set; }

        public Guid SpecialEquipmentId { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities are allowed, for example 2.5 of the item's unit of
        /// measure.
        /// </summary>
        public decimal Supplied { get; set; }

        public string AdditionalInfo { get; set; }
    }


    /// <summary>
    /// One row of an object's equipment list. SpecialEquipmentId lets the row be tied back to its
    /// catalogue item.
    /// </summary>
    public class LandmarkObjectEquipmentListContract
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Dostepnosc, tyle i takie jednostki tego sprzetu sa na obiekcie
        /// </summary>
        public decimal? Supplied { get; set; }

        public string Name { get; set; }

        public string UnitOfMeasure { get; set; }

        public string AdditionalInfo { get; set; }

        public Guid SpecialEquipmentId { get; set; }
    }

    /// <summary>
    /// Detail view of one equipment item, with its full change history.
    /// </summary>
    public class LandmarkObjectEquipmentContract
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Dostepnosc, tyle i takie jednostki tego sprzetu sa na obiekcie
        /// </summary>
        public decimal? Supplied { get; set; }

        public string Name { get; set; }

        public string UnitOfMeasure { get; set; }

        public string AdditionalInfo { get; set; }

        public List<LandmarkObjectEquipmentHistoryContract> History { get; set; }
    }

    /// <summary>
    /// One recorded stock change. The change is SuppliedValueAfter minus SuppliedValueBefore, for
    /// example 10 going to 7.5 gives -2.5.
    /// </summary>
    public class LandmarkObjectEquipmentHistoryContract
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Ilosc ktora zostala po akcji
        /// </summary>
        public decimal SuppliedValueAfter { get; set; }

        /// <summary>
        /// Ilosc ktora bylo na obiekcie
        /// </summary>
        public decimal SuppliedValueBefore { get; set; }

        /// <summary>
        /// Notka do zdarzenia
        /// </summary>
        public string? Note { get; set; }

        public DateTime DateChanged { get; set; }
    }

    /// <summary>
    /// Only the resulting quantity is supplied; there is no before value in this request.
    /// </summary>
    public class AddLandmarkObjectEquipmentHistoryContract
    {
        public Guid LandmarkObjectEquipmentId { get; set; }

        /// <summary>
        /// Ilosc ktora zostala po akcji
        /// </summary>
        public decimal SuppliedValueAfter { get; set; }

        /// <summary>
        /// Notka do zdarzenia
        /// </summary>
        public string? Note { get; set; }

        public DateTime DateChanged { get; set; }
    }
}
