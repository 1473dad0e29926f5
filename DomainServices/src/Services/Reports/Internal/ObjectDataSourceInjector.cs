/*
 * Binds data to a report's object data sources. Each ObjectDataSource holding a Type is resolved
 * from the DI container. If the service implements IReportDataSourceSubservice<>, it is filled
 * through a reflected call and then replaces the Type as the data source. Whether any parameters
 * were passed decides between real and dummy data, and the service's Parameters are merged into
 * the report afterwards.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DomainServices.Interfaces.Reports.Internal;

using Microsoft.Extensions.DependencyInjection;

namespace Services.Reports.Internal
{
    /// <summary>
    /// ObjectDataSource Injector.
    /// </summary>
    public class ObjectDataSourceInjector : IObjectDataSourceInjector
    {
        /// <summary>
        /// Container that resolves the service type held in each data source; resolution happens on
        /// every call to Process.
        /// </summary>
        private readonly IServiceProvider serviceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDataSourceInjector"/> class.
        /// </summary>
        /// <param name="serviceProvider"></param>
        public ObjectDataSourceInjector(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        /// <summary>
        /// Process.
        /// </summary>
        /// <param name="report"></param>
        /// <param name="parameters"></param>
        public void Process(XtraReport report, Dictionary<string, string> parameters)
        {
            DevExpress.Utils.DeserializationSettings.InvokeTrusted(() =>
            {
                foreach (var dataSource in DataSourceManager.GetDataSources<ObjectDataSource>(report, false))
                {
                    // Data sources whose DataSource is already an object or null are left
                    // untouched; only a Type is treated as a service to resolve.
                    if (dataSource.DataSource is Type type)
                    {
                        // GetRequiredService throws when the type is not registered, so every Type
                        // bound in a layout must be registered in the container.
                        var requiredService = serviceProvider.GetRequiredService(type);
                        // A resolved service that does not implement IReportDataSourceSubservice<>
                        // is ignored, and the data source keeps its Type.
                        var hasSubservice = requiredService.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReportDataSourceSubservice<>));
                        if (hasSubservice)
                        {
                            // Null and empty parameters both count as zero. For example, null
                            // gives 0 and selects CreateDummyData below, while a dictionary with
                            // one entry gives 1 and selects CreateDataSource.
                            if ((parameters?.Count() ?? 0) > 0)
                            {
                                // The model type is the generic argument of the first matching
                                // interface: a service implementing IReportDataSourceSubservice<X>
                                // yields X, and the method is then looked up on
                                // IReportDataSourceSubservice<X>.
                                var modelType = requiredService.GetType().GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReportDataSourceSubservice<>)).GetGenericArguments().First();

                                var createDataSourceMethodInterface = typeof(IReportDataSourceSubservice<>);
                                var result = createDataSourceMethodInterface.MakeGenericType(modelType);
                                var createDataSourceMethodInfo = result.GetMethod(nameof(IReportDataSourceSubservice<object>.CreateDataSource));

                                // The return value is discarded, so only what the method stores on
                                // the service reaches the report; exceptions thrown inside arrive
                                // wrapped in TargetInvocationException.
                                createDataSourceMethodInfo.Invoke(requiredService, new object[] { parameters });

                                // Replacing the Type with the instance makes the report bind to
                                // this already filled object.
                                dataSource.DataSource = requiredService;

                                //add parameters
                                var serviceParameters = requiredService.GetType().GetProperty("Parameters").GetValue(requiredService, null) as List<DevExpress.XtraReports.Parameters.Parameter> ?? new List<DevExpress.XtraReports.Parameters.Parameter>();
                                // The service must expose a public property named Parameters, and
                                // a value that is not a List<Parameter> counts as an empty list. A
                                // report parameter with the same name takes the service's value,
                                // and new names are added as the service's own Parameter objects.
                                foreach (DevExpress.XtraReports.Parameters.Parameter param in serviceParameters)
                                {
                                    if (report.Parameters[param.Name] != null)
                                    {
                                        report.Parameters[param.Name].Value = param.Value;
                                    }
                                    else
                                    {
                                        report.Parameters.Add(param);
                                    }
                                }
                            }
                            else
                            {
                                var modelType = requiredService.GetType().GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReportDataSourceSubservice<>)).GetGenericArguments().First();

                                var createDataSourceMethodInterface = typeof(IReportDataSourceSubservice<>);
                                var result = createDataSourceMethodInterface.MakeGenericType(modelType);
                                var createDummyDataMethodInfo = result.GetMethod(nameof(IReportDataSourceSubservice<object>.CreateDummyData));

                                // Same steps as the branch above, except that CreateDummyData
                                // receives the null or empty parameters.
                                createDummyDataMethodInfo.Invoke(requiredService, new object[] { parameters });

                                dataSource.DataSource = requiredService;

                                //add parameters
                                var serviceParameters = requiredService.GetType().GetProperty("Parameters").GetValue(requiredService, null) as List<DevExpress.XtraReports.Parameters.Parameter> ?? new List<DevExpress.XtraReports.Parameters.Parameter>();
                                foreach (DevExpress.XtraReports.Parameters.Parameter param in serviceParameters)
                                {
                                    if (report.Parameters[param.Name] != null)
                                    {
                                        report.Parameters[param.Name].Value = param.Value;
                                    }
                                    else
                                    {
                                        report.Parameters.Add(param);
                                    }
                                }
                            }
                        }
                    }
                }
            });
        }
    }
}
