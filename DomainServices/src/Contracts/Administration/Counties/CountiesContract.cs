/*
 * Read model holding a County's Id and Name, both copied from the entity in the constructor.
 */
using System;

namespace Contracts.Administration.Counties
{
    public class CountiesContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public CountiesContract(Entitites.County county)
        {
            Id = county.Id;
            Name = county.Name;
        }
    }
}
