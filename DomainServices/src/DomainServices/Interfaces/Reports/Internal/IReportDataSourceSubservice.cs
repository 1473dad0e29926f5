/*
 * Contract for a report data source that exposes a typed Value after creating real or dummy data
 * from string parameters, plus a print permission and check.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Reports.Internal
{
    public interface IReportDataSourceSubservice<T>
    {
        void CreateDataSource(Dictionary<string, string> parameters);

        void CreateDummyData(Dictionary<string, string> parameters);

        T Value { get; }

        EntityEnums.PermissionRightsEnum PrintPermition { get; }

        bool CanPrint();
    }
}
