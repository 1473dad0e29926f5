/*
 * Read model exposing only a City's Id and Name, both copied in the constructor.
 */
using System;

namespace Contracts.Administration.City
{
    public class CitiesContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public CitiesContract(Entitites.City county)
        {
            Id = county.Id;
            Name = county.Name;
        }
    }
}
