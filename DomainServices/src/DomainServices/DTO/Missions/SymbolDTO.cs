/*
 * Serializable symbol record that maps its text category to SymbolCategoryEnum and copies its
 * fields into a SymbolFormInputContract. The computed enum is evaluated on every read, and
 * ToSymbolContract uses it, so the category string decides the contract's enum.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Symbols;
using System;
using System.Collections.Generic;

namespace DomainServices.DTO.Missions
{
	[Serializable]
	public class SymbolDTO
	{
		public int Id { get; set; }
		public Guid Guid { get; set; }
		public string SymbolName { get; set; }
		public string SymbolCategory { get; set; }

		public string SymbolXml { get; set; }

		public bool Deleted { get; set; }

		public DateTime ModificationDate { get; set; }
		public List<PictureDTO> Pictures { get; set; }
		public bool IsUnitBaseSymbol { get; set; }
		public bool IsMissionSymbol { get; set; }

        public byte[] Image { get; set; }

        public DateTime? DeleteDateTime { get; set; }

		public bool IsFavourite { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive, and some strings differ from the enum names:
        /// "Units" gives Resources and "USR" gives USAR. Any other string, null included, gives the
        /// value cast from -1.
        /// </summary>
        public SymbolCategoryEnum SymbolCategoryEnum => SymbolCategory switch
        {
            "Other" => SymbolCategoryEnum.Other,
            "People" => SymbolCategoryEnum.People,
            "Action" => SymbolCategoryEnum.Action,
            "Units" => SymbolCategoryEnum.Resources,
            "Army" => SymbolCategoryEnum.Army,
            "Police" => SymbolCategoryEnum.Police,
            "USR" => SymbolCategoryEnum.USAR,
            "EMS" => SymbolCategoryEnum.EMS,
            "Command" => SymbolCategoryEnum.Command,
            "Fire" => SymbolCategoryEnum.Fire,
            "CBuilding" => SymbolCategoryEnum.CBuilding,
            _ => (SymbolCategoryEnum)(-1)
        };

		/// <summary>
		/// SymbolXml goes to SymbolXmlCompressed and IsUnitBaseSymbol goes to IsResourceBaseSymbol.
		/// Id, Guid, Pictures, Deleted and the dates are not carried over.
		/// </summary>
		public SymbolFormInputContract ToSymbolContract()
        {
			return new SymbolFormInputContract()
			{
				SymbolName = SymbolName,
				IsMissionSymbol = IsMissionSymbol,
				SymbolXmlCompressed = SymbolXml,
				Image = Image,
				SymbolCategoryEnum = SymbolCategoryEnum,
				IsResourceBaseSymbol = IsUnitBaseSymbol
			};
        }
	}
}
