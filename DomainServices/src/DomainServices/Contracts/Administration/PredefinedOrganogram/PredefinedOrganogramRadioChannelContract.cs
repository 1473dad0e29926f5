/*
 * Id and name pair for a radio channel; no constructor here maps it from an entity.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramRadioChannelContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
