/*
 * Carries a translation overwrite's id, label, description and value. It can be created empty for
 * binding, or copied from a TranslationOverwrites entity.
 */
using System;
using DomainModel.Entitites;

namespace DomainServices.Contracts.TranslationOverwrite
{
    public class TranslationOverwriteContract
    {
        public Guid? Id { get; set; }
        public string TranslationLabel { get; set; }
        public string TranslationDescription { get; set; }
        public string TranslationValue { get; set; }

        public TranslationOverwriteContract() { }

        /// <summary>
        /// Copies the four fields from the entity. A null argument throws NullReferenceException on
        /// the first read.
        /// </summary>
        public TranslationOverwriteContract (TranslationOverwrites translationOverwrites)
        {
            this.Id = translationOverwrites.Id;
            this.TranslationLabel = translationOverwrites.TranslationLabel;
            this.TranslationDescription = translationOverwrites.TranslationDescription;
            this.TranslationValue = translationOverwrites.TranslationValue;
        }
    }
}
