/*
 * Request to move the layer group identified by Id under NewParentId, which may be null.
 */
using Common.Attributes.Validation;
using System;

namespace Contracts.Administration.MapLayers
{
    public class LayerGroupParentChangeContract
    {
        [TranslatedRequired]
        public Guid Id { get; set; }

        public Guid? NewParentId { get; set; }
    }
}
