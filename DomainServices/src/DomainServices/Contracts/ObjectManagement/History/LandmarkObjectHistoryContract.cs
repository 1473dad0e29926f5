using Common.Enums;
using DomainServices.Dto.ObjectManagement.History;
using System;

namespace DomainServices.Contracts.ObjectManagement.History
{
    /// <summary>
    /// One changed field in a landmark object's history list. It holds the values before and after
    /// the change, plus the user who made it.
    /// </summary>
    public class LandmarkObjectHistoryContract
    {
        public Guid Id { get; set; }

        /// <summary>
        /// položka u pregledu
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// datum dodavanja zapisa
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// datum promjene
        /// </summary>
        public DateTime DateModified { get; internal set; }

        /// <summary>
        /// int vrijednost objektnog polja koje je izmjenjeno
        /// </summary>
        public int LandmarkObjectField { get; set; }

        /// <summary>
        /// enum tipa entiteta
        /// </summary>
        public LoggableHistoryEntityEnum LandmarkObjectType { get; set; }

        /// <summary>
        /// naziv tipa objektnog polja koje je izmjenjeno
        /// </summary>
        public string LandmarkObjectFieldName { get; set; }

        /// <summary>
        /// prefiks za polje za promjenu
        /// </summary>
        public string LabelPrefix { get; set; }

        /// <summary>
        /// vrijednost polja nakon promjene
        /// </summary>
        public string ValueAfter { get; set; }

        /// <summary>
        /// vrijednost polja prije promjene
        /// </summary>
        public string ValueBefore { get; set; }

        /// <summary>
        /// dodatne informacije za polje promjene
        /// </summary>
        public string AdditionalInformation { get; set; }

        /// <summary>
        /// da li je tekst preveden
        /// </summary>
        public bool ShouldTranslate { get; set; }

        /// <summary>
        /// ime i prezime korisnika koji je napravio izmjenu
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// kontakt broj korisnika koji je napravio izmjenu
        /// </summary>
        public string UserPhone { get; set; }

        /// <summary>
        /// ikona
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// vrijednost simbolaId nakon promijene
        /// </summary>
        public Guid? SymbolIdAfter { get; set; }

        /// <summary>
        /// vrijednost simbolId prije promijene
        /// </summary>
        public Guid? SymbolIdBefore { get; set; }

        /// <summary>
        /// tip načina renderiranja elementa
        /// </summary>
        public HistoryObjectRenderTypeEnum RenderType { get; set; }

        /// <summary>
        /// Ids of the referenced value before and after the change, when the field points to
        /// another record.
        /// </summary>
        public Guid? ValueIdBefore { get; set; }

        public Guid? ValueIdAfter { get; set; }

        /// <summary>
        /// Ward snapshots for ward changes. Each side can be null, for example when a ward was
        /// added or removed.
        /// </summary>
        public LandmarkObjectRescueWardDto RescueWardDataBefore { get; set; }

        public LandmarkObjectRescueWardDto RescueWardDataAfter { get; set; }

        public LandmarkObjectRescueTemporaryDto RescueTemporaryDataBefore { get; set; }

        public LandmarkObjectRescueTemporaryDto RescueTemporaryDataAfter { get; set; }

        /// <summary>
        /// The setter is internal, so only code in this assembly fills these rescue snapshots.
        /// </summary>
        public LandmarkObjectRescueDto RescueDataBefore { get; internal set; }

        public LandmarkObjectRescueDto RescueDataAfter { get; internal set; }
    }
}
