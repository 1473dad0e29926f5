// Stand-in for DevExpress reporting (not served by NuGet here): the web reporting extension points the project
// implements, and controller bases that serve a report from the registered resolver as a plain PDF.
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.XtraReports.Services
{
    public class ReportProviderContext
    {
        public IDictionary<string, object> Parameters { get; } = new Dictionary<string, object>();
    }

    public interface IReportProvider
    {
        XtraReport GetReport(string id, ReportProviderContext context);
    }
}

namespace DevExpress.XtraReports.Web.Extensions
{
    public abstract class ReportStorageWebExtension
    {
        public virtual bool CanSetData(string url) => false;
        public virtual bool IsValidUrl(string url) => false;
        public virtual byte[] GetData(string url) => throw new NotSupportedException();
        public virtual Dictionary<string, string> GetUrls() => new();
        public virtual void SetData(XtraReport report, string url) => throw new NotSupportedException();
        public virtual string SetNewData(XtraReport report, string defaultUrl) => throw new NotSupportedException();
    }
}

namespace DevExpress.XtraReports.Web.WebDocumentViewer
{
    public interface IWebDocumentViewerReportResolver
    {
        XtraReport Resolve(string reportEntry);
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner.Services
{
    public abstract class PreviewReportCustomizationService
    {
        public virtual void CustomizeReport(XtraReport report)
        {
        }
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner
{
    /// <summary>What the report designer client gets for one report: its URL and layout.</summary>
    public class ReportDesignerModel
    {
        public string ReportUrl { get; set; }
        public byte[] Layout { get; set; }
    }

    public interface IReportDesignerClientSideModelGenerator
    {
        ReportDesignerModel GetModel(string reportUrl, IDictionary<string, object> dataSources);
    }

    internal sealed class ReportDesignerClientSideModelGenerator : IReportDesignerClientSideModelGenerator
    {
        private readonly DevExpress.XtraReports.Web.Extensions.ReportStorageWebExtension storage;

        public ReportDesignerClientSideModelGenerator(DevExpress.XtraReports.Web.Extensions.ReportStorageWebExtension storage)
        {
            this.storage = storage;
        }

        public ReportDesignerModel GetModel(string reportUrl, IDictionary<string, object> dataSources) =>
            new() { ReportUrl = reportUrl, Layout = storage.GetData(reportUrl) };
    }
}

namespace DevExpress.XtraReports.Web.ClientControls
{
    public class LoggerService
    {
        private static LoggerService current = new();

        public static void Initialize(LoggerService service) => current = service ?? new LoggerService();

        public static void Log(string message) => current.Info(message);

        public static void Log(Exception exception, string message) => current.Error(exception, message);

        public virtual void Info(string message)
        {
        }

        public virtual void Error(Exception exception, string message)
        {
        }
    }
}

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services
{
    public interface IWebDocumentViewerMvcControllerService
    {
    }

    internal sealed class WebDocumentViewerMvcControllerService : IWebDocumentViewerMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services
{
    public interface IReportDesignerMvcControllerService
    {
    }

    internal sealed class ReportDesignerMvcControllerService : IReportDesignerMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services
{
    public interface IQueryBuilderMvcControllerService
    {
    }

    internal sealed class QueryBuilderMvcControllerService : IQueryBuilderMvcControllerService
    {
    }
}

namespace DevExpress.AspNetCore.Reporting.WebDocumentViewer
{
    using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
    using DevExpress.XtraReports.Web.WebDocumentViewer;

    /// <summary>
    /// Serves a report: the registered resolver builds it, and it is sent as a PDF of its text and data.
    /// </summary>
    [Route("DXXRDV")]
    public abstract class WebDocumentViewerController : Controller
    {
        protected WebDocumentViewerController(IWebDocumentViewerMvcControllerService controllerService)
        {
        }

        [HttpGet("{reportEntry}")]
        public virtual IActionResult Export(string reportEntry, [FromServices] IWebDocumentViewerReportResolver resolver)
        {
            var report = resolver.Resolve(reportEntry);
            var stream = new MemoryStream();
            report.ExportToPdf(stream);
            return File(stream.ToArray(), "application/pdf", reportEntry + ".pdf");
        }
    }
}

namespace DevExpress.AspNetCore.Reporting.ReportDesigner
{
    using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
    using DevExpress.XtraReports.Web.ReportDesigner;

    [Route("DXXRD")]
    public abstract class ReportDesignerController : Controller
    {
        protected ReportDesignerController(IReportDesignerMvcControllerService controllerService)
        {
        }

        protected IActionResult DesignerModel(ReportDesignerModel model, object settings) => Json(model);

        [HttpPost]
        public virtual Task<IActionResult> Invoke() => Task.FromResult<IActionResult>(BadRequest());
    }
}

namespace DevExpress.AspNetCore.Reporting.QueryBuilder
{
    using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;

    [Route("DXXQB")]
    public abstract class QueryBuilderController : Controller
    {
        protected QueryBuilderController(IQueryBuilderMvcControllerService controllerService)
        {
        }

        [HttpPost]
        public virtual Task<IActionResult> Invoke() => Task.FromResult<IActionResult>(BadRequest());
    }
}

namespace DevExpress.AspNetCore
{
    using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;
    using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
    using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
    using DevExpress.XtraReports.Web.ReportDesigner;

    public static class DevExpressServiceCollectionExtensions
    {
        public static IServiceCollection AddDevExpressControls(this IServiceCollection services)
        {
            services.AddSingleton<IWebDocumentViewerMvcControllerService, WebDocumentViewerMvcControllerService>();
            services.AddSingleton<IReportDesignerMvcControllerService, ReportDesignerMvcControllerService>();
            services.AddSingleton<IQueryBuilderMvcControllerService, QueryBuilderMvcControllerService>();
            services.AddScoped<IReportDesignerClientSideModelGenerator, ReportDesignerClientSideModelGenerator>();
            return services;
        }

        public static IApplicationBuilder UseDevExpressControls(this IApplicationBuilder app) => app;
    }
}
