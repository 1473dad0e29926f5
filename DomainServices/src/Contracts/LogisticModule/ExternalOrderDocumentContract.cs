/*
 * Copies the identifying and file-name fields of an ExternalOrderDocument, linking an archived
 * file to its external order.
 */
using System;
using DomainModel.Entitites;

namespace Contracts.LogisticModule
{
    public class ExternalOrderDocumentContract
    {
        public ExternalOrderDocumentContract() { }

        /// <summary>
        /// Copies each field one to one. The entity must not be null, because its properties are
        /// read directly.
        /// </summary>
        public ExternalOrderDocumentContract(ExternalOrderDocument entity)
        {
            Id                   = entity.Id;
            DocumentArchiveFileId = entity.DocumentArchiveFileId;
            Name                 = entity.Name;
            Extension            = entity.Extension;
            ExternalOrderId      = entity.ExternalOrderId;
        }

        public Guid Id                   { get; set; }
        public Guid DocumentArchiveFileId { get; set; }
        public string Name               { get; set; }
        public string Extension          { get; set; }
        public Guid ExternalOrderId      { get; set; }
    }
}
