using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Departments
{
    public interface IDepartmentSettingsProvider : ISettingsProvider<DepartmentSettings>
    {
    }
}
