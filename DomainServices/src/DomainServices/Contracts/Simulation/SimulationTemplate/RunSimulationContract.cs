using System;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

/// <summary>
/// Options for starting a simulation from a template.
/// </summary>
public class RunSimulationContract
{
    /// <summary>
    /// Storybook data is always copied, since this property always returns true.
    /// </summary>
    public DateTime StartDateTime { get; set; }

    /// <summary>
    /// Indicates that storybook data should be copied
    /// </summary>
    public bool Storybook => true;

    /// <summary>
    /// Indicates that resources settings should be copied
    /// </summary>
    public bool Resources { get; set; }

    /// <summary>
    /// Indicates that organogram settings should be copied
    /// </summary>
    public bool Organogram { get; set; }

    /// <summary>
    /// Indicates that map settings should be copied
    /// </summary>
    public bool Map { get; set; }

    /// <summary>
    /// Indicates how many days should be copied
    /// </summary>
    public int Days { get; set; }
    
    /// <summary>
    /// Indicates how many hours in last day should be copied
    /// </summary>
    public int Hours { get; set; }

    /// <summary>
    /// Indicates that Crm settings should be copied
    /// </summary>
    public bool CrmShifts { get; set; }
}
