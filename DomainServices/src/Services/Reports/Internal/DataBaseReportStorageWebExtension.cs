/*
 * Stores and loads report layouts as XML text for the web report designer and viewer, keyed by
 * report name. Loading prefers the layout text saved on the database report entity. Otherwise it
 * saves the layout of a report type registered in ReportsFactory and resolved through the service
 * provider. For a database entry, that generated layout is written back to the entity. Saving
 * strips the query string from the url, then updates the entity's layout or creates a hidden
 * entity. Load failures surface as FaultException, with a message naming the report and its chain
 * of inner exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Common;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Interfaces.Reports.Internal;
using Interfaces.Administration.Reports;

namespace Services.Reports.Internal;

public class DataBaseReportStorageWebExtension : ReportStorageWebExtension
{
    private readonly IServiceProvider serviceProvider;
    private readonly IReportsService reportsService;
    /// <summary>
    /// Built here from the service provider instead of being injected. It is used only for
    /// designer-mode loads.
    /// </summary>
    private IObjectDataSourceInjector DataSourceInjector { get; }

    public DataBaseReportStorageWebExtension(IReportsService service, IServiceProvider serviceProvider)
    {
        DataSourceInjector = new ObjectDataSourceInjector(serviceProvider);
        reportsService = service;
        this.serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Every url is accepted for saving.
    /// </summary>
    public override bool CanSetData(string url)
    {
        return true;
    }

    /// <summary>
    /// Every url counts as a valid report address.
    /// </summary>
    public override bool IsValidUrl(string url)
    {
        return true;
    }

    public override byte[] GetData(string url)
    {
        Report report = null;
        // Anything after the first '?' is dropped for the lookup. For example,
        // "Invoice?DesignerMode" gives reportname "Invoice" and isDesignerMode true. The flag
        // matches "?DesignerMode" anywhere in the url, so "Invoice?DesignerMode=1" also counts.
        var reportname = url.Split('?')[0];
        var isDesignerMode = url.Contains("?DesignerMode");
        byte[] result = null;
        string Desc;

        try
        {
            DeserializationSettings.InvokeTrusted(delegate
            {
                report = reportsService.GetByName(reportname);

                if (report != null)
                {
                    // Stored layout text takes precedence over MainReport and is returned as UTF-8
                    // bytes.
                    if (!string.IsNullOrEmpty(report.LayoutData))
                        result = Encoding.UTF8.GetBytes(report.LayoutData);
                    else if (!string.IsNullOrEmpty(report.MainReport) && ReportsFactory.Reports.TryGetValue(report.MainReport, out var type))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            // If the service provider yields no XtraReport for the registered
                            // type, result stays null and the fault below reports that no layout
                            // could be resolved.
                            var instance = serviceProvider.GetService(type);
                            if (instance is XtraReport reportObject)
                            {
                                reportObject.SaveLayoutToXml(memoryStream);
                                // Saves the generated layout on the entity, so the next load for
                                // this name takes the LayoutData branch.
                                report.LayoutData = Encoding.UTF8.GetString(memoryStream.ToArray());
                                _ = reportsService.Edit(new ReportFormInputContract(report)).Result;
                                result = memoryStream.ToArray();
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(reportname) && ReportsFactory.Reports.TryGetValue(reportname, out var type))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        var instance = serviceProvider.GetService(type);
                        if (instance is XtraReport reportObject)
                        {
                            reportObject.SaveLayoutToXml(memoryStream);
                            result = memoryStream.ToArray();
                        }
                    }
                }
            });

            // This fault is thrown inside the try block, but the first catch rethrows it
            // unchanged, so its message is not wrapped a second time.
            if (result == null)
            {
                Desc = report != null
                    ? $"Report '{reportname}' found (MainReport='{report.MainReport}', LayoutData={(report.LayoutData == null ? "null" : "empty")}), but no layout could be resolved."
                    : "Report '" + reportname + "' was not found in the database or in ReportsFactory.";
                throw new FaultException(new FaultReason(Desc), new FaultCode("Server"), "GetData");
            }

            // In designer mode the layout is loaded, processed by the injector without parameters,
            // and saved again. The designer therefore receives the processed layout rather than
            // the stored bytes.
            if (isDesignerMode)
            {
                var xtraReport = XtraReport.FromStream(new MemoryStream(result), true);
                DataSourceInjector.Process(xtraReport, null);
                using (var memoryStream = new MemoryStream())
                {
                    xtraReport.SaveLayoutToXml(memoryStream);
                    result = memoryStream.ToArray();
                }
            }
        }
        catch (FaultException)
        {
            throw;
        }
        catch (Exception e)
        {
            // Any other exception, including one from the synchronous Edit call, becomes a Server
            // fault that carries the report name.
            throw new FaultException(new FaultReason("Could not get report data for '" + reportname + "': " + GetFullExceptionMessage(e)), new FaultCode("Server"), "GetData");
        }

        return result;
    }

    /// <summary>
    /// Lists each ReportsFactory key first, then database report names not already present, hidden
    /// ones included. A name found in both appears once, and every entry maps to itself.
    /// </summary>
    public override Dictionary<string, string> GetUrls()
    {
        var urls = new Dictionary<string, string>();

        foreach (var reportEntry in ReportsFactory.Reports)
        {
            urls.Add(reportEntry.Key, reportEntry.Key);
        }

        foreach (var report in reportsService.GetAllIncludeHidden())
        {
            if (!urls.ContainsKey(report.Name))
                urls.Add(report.Name, report.Name);
        }

        return urls;
    }

    public override void SetData(XtraReport report, string url)
    {
        using (var memoryStream = new MemoryStream())
        {
            report.SaveLayoutToXml(memoryStream);
            // The query string is stripped only after the layout has been written to the stream.
            // For example, "Invoice?x=1" is saved under "Invoice".
            url = url.Split('?')[0];
            var reportEntity = reportsService.GetByName(url);

            if (reportEntity == null)
            {
                // A new entity is neither visible nor default. MainReport is the ReportsFactory
                // key whose type equals the report's type, or null when no type matches.
                reportEntity = new Report
                {
                    Name = url,
                    IsDefault = false,
                    IsVisible = false,
                    MainReport = ReportsFactory.Reports.FirstOrDefault(r => Equals(r.Value, report.Report.GetType())).Key,
                    LayoutData = Encoding.UTF8.GetString(memoryStream.ToArray())
                };
                _ = reportsService.Add(new ReportFormInputContract(reportEntity)).Result;
            }
            else
            {
                reportEntity.LayoutData = Encoding.UTF8.GetString(memoryStream.ToArray());
                _ = reportsService.Edit(new ReportFormInputContract(reportEntity)).Result;
            }
        }
    }

    /// <summary>
    /// Saves under the default url and returns that url unchanged.
    /// </summary>
    public override string SetNewData(XtraReport report, string defaultUrl)
    {
        SetData(report, defaultUrl);
        return defaultUrl;
    }
    /// <summary>
    /// Walks the InnerException chain from the outermost exception inward. For example:
    /// "[InvalidOperationException] Load failed ---&gt; [IOException] Disk error".
    /// </summary>
    private static string GetFullExceptionMessage(Exception ex)
    {
        var sb = new StringBuilder();

        for (var current = ex; current != null; current = current.InnerException)
        {
            if (sb.Length > 0) sb.Append(" ---> ");
            sb.Append($"[{current.GetType().Name}] {current.Message}");
        }

        return sb.ToString();
    }
}
