/*
 * Carries two lists of mission and department station pairs, each as a Tuple whose Item1 is the
 * mission and Item2 the station.
 */
using System;
using System.Collections.Generic;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceUsageContract
{
    public List<Tuple<DomainModel.Entitites.Mission, DepartmentStation>> Missions { get; set; }

    public List<Tuple<DomainModel.Entitites.Mission, DepartmentStation>> NotActiveDepartments { get; set; }
}
