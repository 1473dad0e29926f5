using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Localization;
using DomainServices.Services.ObjectManagement;
using System;

namespace DomainServices.Contracts.Administration.ObjectManagement
{
    /// <summary>
    /// Kontrakt obsahujici informace o typu objektu potřebné pro zobrazení grid tabulky.
    /// </summary>
    public class LandmarkObjectTypeGridContract
    {
        /// <summary>
        /// Id typu objektu.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Nazev typu objektu.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Symbol typu objektu.
        /// </summary>
        public byte[] SymbolImage { get; set; }

        /// <summary>
        /// Id symbolu typu objektu.
        /// </summary>
        public Guid? SymbolId { get; set; }

        /// <summary>
        /// Set only for system landmark object types; null otherwise.
        /// </summary>
        public SystemLandmarkObjectTypeEnum? SystemType { get; set; }

        public LandmarkObjectTypeGridContract(LandmarkObjectType landmarkObjectType, ILocalizationProvider localizationProvider)
        {
            Id = landmarkObjectType.Id;
            // Name comes from GetName with the localization provider, so it may differ from the
            // stored Name.
            Name = landmarkObjectType.GetName(localizationProvider);
            SymbolImage = landmarkObjectType.Symbol?.Image;
            SymbolId = landmarkObjectType.SymbolId;
            SystemType = landmarkObjectType.SystemType;
        }
    }
}
