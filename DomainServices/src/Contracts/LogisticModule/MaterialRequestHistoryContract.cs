/*
 * Flattens one history record of a material request into display fields: which field changed, its
 * type, the old and new values, who changed it, when, and for which predefined material.
 */
using DomainModel;
using System;

namespace Contracts.LogisticModule
{
    public class MaterialRequestHistoryContract
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string ChangedByUserName { get; set; }
        public DateTime ChangedOn { get; set; }
        public string MaterialName { get; set; }

        public MaterialRequestHistoryContract(MaterialRequestHistory entity)
        {
            FieldName = entity.FieldName;
            FieldType = entity.FieldType;
            OldValue = entity.OldValue;
            NewValue = entity.NewValue;
            // A missing user falls back to "Unknown" and a missing material to an empty string;
            // ChangedOn is taken from the record's DateCreated.
            ChangedByUserName = entity.ChangedByUser?.Name ?? "Unknown";
            ChangedOn = entity.DateCreated;
            MaterialName = entity.PredefinedMaterial?.Name ?? "";
        }
    }
}
