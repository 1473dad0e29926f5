/*
 * Exposes a message receiver group as a department station entry; the constructor copies the
 * group's id, name and abbreviation, so the group must not be null.
 */
using System;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Administration.DepartmentsStations
{
    /// <summary>
    /// Contract for department stations
    /// </summary>
    public class GetDepartmentsStationsContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }

        public GetDepartmentsStationsContract(MessageReceiverGroup group)
        {
            Id = group.Id;
            Name = group.Name;
            Abbreviation = group.Abbreviation;
        }
    }
}
