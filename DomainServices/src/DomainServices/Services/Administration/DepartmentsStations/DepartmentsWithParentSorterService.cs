/*
 * Binds the generic parent-based item sorter to DepartmentStation entities and adds no behaviour
 * of its own.
 */
using Services.CommonServices;
using DomainModel.Entitites;

namespace DomainServices.Services.Administration.DepartmentsStations
{
    public class DepartmentsWithParentSorterService : ItemsWithParentSorterService<DepartmentStation>
    {
        public DepartmentsWithParentSorterService() : base() { }


    }
}
