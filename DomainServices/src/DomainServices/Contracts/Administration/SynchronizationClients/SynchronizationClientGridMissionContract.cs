/*
 * Plain data holder for a mission row in a synchronization client grid: its id, optional year id,
 * keyword and start date.
 */
using System;  
  
namespace DomainServices.Contracts.Administration.SynchronizationClients  
{  
  public class SynchronizationClientGridMissionContract  
  {  
    public Guid Id { get; set; }

    public int? YearId { get; set; }

    public string Keyword { get; set; }

    public DateTime StartDate { get; set; }

  }  
}
