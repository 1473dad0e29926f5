/*
 * Carries the list of landmark object document types for the document form.
 */
using DomainServices.Contracts.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.ObjectManagement.Documents
{
    public class LandmarkObjectDocumentFormContract
    {
        public List<BaseEntityContract> LandmarkObjectDocumentTypes { get; set; }
    }
}
