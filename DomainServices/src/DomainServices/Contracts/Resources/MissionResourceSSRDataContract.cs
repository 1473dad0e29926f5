/*
 * Adds an IsSearchStarted flag to the SSR add/edit data.
 */
namespace DomainServices.Contracts.Resources;

public class MissionResourceSSRDataContract : MissionResourceSSRDataAddEditContract
{
    public bool IsSearchStarted { get; set; }   
}
