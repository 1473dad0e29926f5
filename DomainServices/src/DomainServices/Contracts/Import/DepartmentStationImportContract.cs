using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;

namespace DomainServices.Contracts.Import
{
    /// <summary>
    /// Used to validate the Excel data.
    /// </summary>
    public class DepartmentStationImportContract : DepartmentStationFormInputContract
    {
        public DepartmentStationImportContract()
        { }

        /// <summary>
        /// The base constructor copies ids, but imported rows refer to other records by name. The
        /// ids are cleared so only names are exported and matched on import.
        /// </summary>
        public DepartmentStationImportContract(DepartmentStation departmentStation)
            : base(departmentStation)
        {
            ParentId = null;
            RoleIds = null;

            // Null when the station has no parent.
            ParentDepartmentName = departmentStation.Parent?.Name;
        }

        /// <summary>
        /// Used to check if the given parent is valid.
        /// </summary>
        public string? ParentDepartmentName { get; set; }
    }
}
