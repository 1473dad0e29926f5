/*
 * Read-only boolean setting that is true when at least one DepartmentStation row exists, worked
 * out with a database query on each call rather than stored or cached.
 */
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Settings.Core.Interfaces;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Settings.Sites.Types
{
    public class DepartmentsUsageEnabledSetting : IReadOnlySetting<bool>
    {
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        public DepartmentsUsageEnabledSetting(IRepository<DepartmentStation> departmentStationRepository)
        {
            this.departmentStationRepository = departmentStationRepository;
        }

        public Task<bool> GetValueAsync(string settingName)
        {
            // The setting name is ignored; AnyAsync yields false for an empty table.
            return departmentStationRepository.GetAll().AnyAsync();
        }

        /// <summary>
        /// The value is the same for every id.
        /// </summary>
        public Task<bool> GetValueAsync(Guid id, string settingName)
        {
            return GetValueAsync(settingName);
        }
    }
}
