/*
 * Describes a landmark object: ids, operating file number, type by id and system type, status with
 * text, name and abbreviation, address and contacts, map position and notes.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.ObjectManagement
{
    public class LandmarkObjectRestApiContract : BaseRestApiContract
    {
        public string ObjectId { get; set; }
        public int ObjectAutoId { get; set; }
        public string OperatingFileNumber { get; set; }
        public Guid? LandmarkObjectTypeId { get; set; }
        [EnumValidator]
        public SystemLandmarkObjectTypeEnum? ObjectSystemType { get; set; }
        /// <summary>
        /// ObjectStatus is a non-nullable enum, so Required always passes for it; ObjectSystemType
        /// is nullable and optional.
        /// </summary>
        [Required, EnumValidator]
        public LandmarkObjectStatusEnum ObjectStatus { get; set; }
        public string ObjectStatusText { get; set; }
        [Required]
        public string Name { get; set; }
        /// <summary>
        /// Name and Abbreviation reject null, empty and whitespace-only strings.
        /// </summary>
        [Required]
        public string Abbreviation { get; set; }
        public string StreetAndNumberOrPoi { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Range is inclusive and skips null: a latitude of 45 passes and 95 fails.
        /// </summary>
        [Range(-90, 90)]
        public double? MapLatitude { get; set; }
        [Range(-180, 180)]
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public string Notes { get; set; }
        public string ObjectSystemTypeText { get; set; }
    }
}
