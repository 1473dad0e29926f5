/*
 * Maps an enforcement area between its add/edit contract and the OrganogramArea entity in both
 * directions. It adds enforcement fields (resources, time and place, two typed contacts, main
 * task) on top of the shared organogram item mapping in the base contract. Each mapping method
 * runs the base mapping first and only then assigns its own fields, so these assignments win over
 * anything the base set for the same properties.
 */
namespace DomainServices.Contracts.Mission.Enforcement;

using DomainModel.Entitites;
using Organogram;
using global::Common.Enums.EntityEnums;
using global::Common.Enums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

public class AddEditEnforcementAreaContract : AddEditOrganogramItemContract
{
    public string Resources { get; set; }
    public string TimeAndPlace { get; set; }  
    public PoliceOrganogramAreaContactTypeEnum? ContactType1 { get; set; } 
    public PoliceOrganogramAreaContactTypeEnum? ContactType2 { get; set; }   
    public string Contact1 { get; set; } 
    public string Contact2 { get; set; }    
    public string MainTask { get; set; }

    /// <summary>
    /// Updates the passed entity in place and returns the same instance. The base fields are
    /// applied first, then the leader, the enforcement fields, the optional key and the map
    /// position.
    /// </summary>
    public override OrganogramArea ToUpdatedEntity(OrganogramArea organogramArea, bool isChildDispatchUpdate = false)
    {
        organogramArea = base.ToUpdatedEntity(organogramArea);
        organogramArea.Leader = Leader;
        organogramArea.TimeAndPlace = TimeAndPlace;       
        organogramArea.ContactType1 = ContactType1;
        organogramArea.ContactType2 = ContactType2;
        organogramArea.Contact1 = Contact1;
        organogramArea.Contact2 = Contact2;
        organogramArea.MainTask = MainTask;
        organogramArea.Resources = Resources;
        // The key is copied only when the contract carries one; a null Id leaves the entity's
        // current key untouched.
        if (Id is not null)
        {
            organogramArea.Id = Id.Value;
        }
        // GeoLocation takes longitude first, then latitude, then address; swapping the first two
        // would misplace the area on the map.
        organogramArea.SetMapPosition(new GeoLocation(MapLongitude, MapLatitude, MapAddress));
        return organogramArea;
    }

    /// <summary>
    /// Builds a new entity through the same base update mapping. Unlike ToUpdatedEntity, it sets
    /// neither Leader, Id nor the map position here.
    /// </summary>
    public override OrganogramArea ToEntity()
    {
        var organogramArea = new OrganogramArea();
        organogramArea = base.ToUpdatedEntity(organogramArea);        
        organogramArea.Resources = Resources;
        organogramArea.TimeAndPlace = TimeAndPlace;        
        organogramArea.MainTask = MainTask;
        organogramArea.Contact1 = Contact1;
        organogramArea.Contact2 = Contact2;
        organogramArea.ContactType1 = ContactType1;
        organogramArea.ContactType2 = ContactType2;
        return organogramArea;
    }

    /// <summary>
    /// Reverse direction: SetPropertiersFromEntity fills the shared fields, then the enforcement
    /// fields are read back from the entity.
    /// </summary>
    public static AddEditEnforcementAreaContract FromEntity(OrganogramArea entity)
    {
        var contract = new AddEditEnforcementAreaContract();
        contract.SetPropertiersFromEntity(entity);
        contract.Resources = entity.Resources;
        contract.TimeAndPlace = entity.TimeAndPlace;       
        contract.MainTask = entity.MainTask;
        contract.Contact1 = entity.Contact1;
        contract.Contact2 = entity.Contact2;
        contract.ContactType1 = entity.ContactType1;
        contract.ContactType2 = entity.ContactType2;
        return contract;        
    }
}
