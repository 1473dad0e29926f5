/*
 * Places a damage record with an optional count, map position and organogram area, plus a symbol
 * id.
 */
using MiviZo.RestApi.Contracts.Base;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.OrganogramArea
{
    public class DamageRestApiContract : BaseRestApiContract
    {
        /// <summary>
        /// Count is nullable, so an unset count is distinct from zero.
        /// </summary>
        public int? Count { get; set; }
        [Range(-180, 180)]
        public double? MapLongitude { get; set; }
        [Range(-90, 90)]
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public Guid SymbolId { get; set; }
    }
}
