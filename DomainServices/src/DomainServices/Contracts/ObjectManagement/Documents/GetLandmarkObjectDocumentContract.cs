/*
 * Bundles a landmark object's document list with the available document types; both are lists that
 * may be null.
 */
using DomainServices.Contracts.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.ObjectManagement.Documents
{
    public class GetLandmarkObjectDocumentContract
    {
        public List<LandmarkObjectDocumentContract> Documents { get; set; }

        public List<BaseEntityContract> LandmarkObjectDocumentTypes { get; set; }
    }
}
