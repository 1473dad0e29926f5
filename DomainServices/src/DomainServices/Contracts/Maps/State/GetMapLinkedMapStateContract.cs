/*
 * Holds a linked map's id and its JSON data.
 */
using System;

namespace DomainServices.Contracts.Maps.State
{
    public class GetMapLinkedMapStateContract
    {
        public Guid Id { get; set; }

        public string JsonData { get; set; }
    }
}
