/*
 * Defines a landmark object type by name, optional system type and symbol id.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.ObjectManagement
{
    public class LandmarkObjectTypeRestApiContract : BaseRestApiContract
    {
        [Required]
        public string Name { get; set; }

        [EnumValidator]
        public SystemLandmarkObjectTypeEnum? ObjectSystemType { get; set; }

        /// <summary>
        /// SymbolId is a non-nullable Guid, so Required accepts Guid.Empty.
        /// </summary>
        [Required]
        public Guid SymbolId { get; set; }
    }
}
