/*
 * Input for an existence check on landmark object types: a Name and an optional ExcludeId.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Administration.ObjectManagement
{
    public class LandmarkObjectTypeExistsInputContract
    {
        public string Name { get; set; }
        public Guid? ExcludeId { get; set; }
    }
}
