using global::Enums.EntityEnums;
using PagedSort = global::Enums.PagedSort;
using DomainModel.Common.Entities.Abstractions;
using Enums;

namespace DomainModel.Entitites;

/// <summary>
/// OrderedMaterial (Order positions) of FormStructureField with Josn-Content.
/// </summary>
public class OrderedMaterial : SitedEntity
{
    /// <summary>
    /// Gets or sets the Requested Materials Id.
    /// </summary>
    public Guid? RequestedMaterialsId { get; set; }

    /// <summary>
    /// Gets or sets the Requested Materials entity.
    /// </summary>
    public RequestedMaterials? RequestedMaterials { get; set; }

    /// <summary>
    /// Ordered quantity of this material (for Supplier Order).
    /// </summary>
    public double OrderedQuantity { get; set; }

    /// <summary>
    /// Gets or sets the delivered quantity of the OrderedMaterial. This is the quantity of the OrderedMaterial that has been delivered to the stock-building site.
    /// </summary>
    public double? DeliveredQuantity { get; set; }

    /// <summary>
    /// Gets or sets the organogram stock quantity of the OrderedMaterial. This is the quantity of the OrderedMaterial that is available for use from the own stock of the operator (as reported with Status Report).
    /// </summary>
    public double? OrganogramStockQuantity { get; set; }

    /// <summary>
    /// Gets or sets the state of a <see cref="OrderedMaterial"/> with the current progress of the order.
    /// </summary>
    public MaterialOrderState State { get; set; } = MaterialOrderState.Reserved;

    /// <summary>
    /// Gets or sets the Landmark Object Id.
    /// </summary>
    public Guid? LandmarkObjectId { get; set; }

    /// <summary>
    /// Gets or sets the Landmark Object.
    /// </summary>
    public LandmarkObject? LandmarkObject { get; set; }

    /// <summary>
    /// Gets or sets the Predefined Material Id.
    /// </summary>
    public Guid PredefinedMaterialId { get; set; }

    /// <summary>
    /// Gets or sets the Predefined Material.
    /// </summary>
    public PredefinedMaterial? PredefinedMaterial { get; set; }

    /// <summary>
    /// Gets or sets the creation date and time of the OrderedMaterial.
    /// </summary>
    [Attributes.OrderableProp(PagedSort.MaterialOrderOrderOptions.DateModified)]
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Gets or sets the requested delivery date and time of the OrderedMaterial.
    /// </summary>
    public DateTime RequestedDeliveryDate { get; set; }

    /// <summary>
    /// Gets or sets the material request Id.
    /// </summary>
    public Guid? MaterialRequestId { get; set; }

    /// <summary>
    /// Gets or sets the material request.
    /// </summary>
    public MaterialRequest? MaterialRequest { get; set; }

    /// <summary>
    /// Gets or sets the organogram area Id.
    /// </summary>
    public Guid? OrganogramAreaId { get; set; }

    /// <summary>
    ///  Gets the previous order state.
    /// </summary>
    /// <param name="currentState"> Current order state. </param>
    /// <returns> Previous valid state or the requested state. </returns>
    public static MaterialOrderState GetPreviousState(MaterialOrderState currentState)
    {
        // The mapping runs Reserved, Transport, Completed, OnReturn, Returned in reverse;
        // any state outside that chain, Reserved included, maps to Reserved, so Reserved is its
        // own predecessor and stepping back from Returned yields OnReturn, not the state held
        // before cancellation.
        return currentState switch
        {
            MaterialOrderState.Transport => MaterialOrderState.Reserved,
            MaterialOrderState.Completed => MaterialOrderState.Transport,
            MaterialOrderState.OnReturn => MaterialOrderState.Completed,
            MaterialOrderState.Returned => MaterialOrderState.OnReturn,
            _ => MaterialOrderState.Reserved
        };
    }

    /// <summary>
    ///  Gets the next order state.
    /// </summary>
    /// <param name="currentState"> Current order state. </param>
    /// <returns> Next valid state or the requested state. </returns>
    public static MaterialOrderState GetNextState(MaterialOrderState currentState)
    {
        // The mapping follows the chain Reserved, Transport, Completed, OnReturn, Returned;
        // Returned and any state not listed wrap around to Reserved, so calling this repeatedly
        // cycles instead of stopping at a final state. Check for Returned first when the end of
        // the chain must hold.
        return currentState switch
        {
            MaterialOrderState.Reserved => MaterialOrderState.Transport,
            MaterialOrderState.Transport => MaterialOrderState.Completed,
            MaterialOrderState.Completed => MaterialOrderState.OnReturn,
            MaterialOrderState.OnReturn => MaterialOrderState.Returned,
            _ => MaterialOrderState.Reserved
        };
    }
}
