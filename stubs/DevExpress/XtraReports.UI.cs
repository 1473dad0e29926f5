// Stand-in for DevExpress reporting (not served by NuGet here): the report object model the predefined reports build,
// with a plain layout file (report type and parameter values) and a plain PDF export of the report's text and data.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Xml.Linq;
using ObjectDataSource = DevExpress.DataAccess.ObjectBinding.ObjectDataSource;
using DevExpress.Drawing;
using DevExpress.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraPrinting
{
    public enum ColumnLayout { DownThenAcross, AcrossThenDown }
}

namespace DevExpress.XtraReports.UI
{
    public enum MultiColumnMode { None, UseColumnCount, UseColumnWidth }
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }
    public enum GroupUnion { None, WholePage, WithFirstRow, WithFirstDetail }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
    public enum XRColumnSortOrder { None, Ascending, Descending }

    public class XRControlCollection<T> : Collection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }

    public class StylePriority
    {
        public bool UseTextAlignment { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
    }

    /// <summary>
    /// A binding of a control property to an expression: "[Path]" reads a member of the current data row,
    /// "?Name" a report parameter.
    /// </summary>
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName;
            PropertyName = propertyName;
            Expression = expression;
        }

        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression)
        {
        }

        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    public class CalculatedField
    {
        public CalculatedField()
        {
        }

        public CalculatedField(object dataSource, string dataMember)
        {
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string Expression { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Type FieldType { get; set; }
    }

    public class XRControlStyle
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public DXFont Font { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    public class XRControl : Component
    {
        public string Name { get; set; }
        public float Dpi { get; set; } = 100f;
        public SizeF SizeF { get; set; }
        public PointFloat LocationFloat { get; set; }
        public float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public float WidthF { get => SizeF.Width; set => SizeF = new SizeF(value, SizeF.Height); }
        public bool Visible { get; set; } = true;
        public virtual string Text { get; set; }
        public bool Multiline { get; set; }
        public bool KeepTogether { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public float Angle { get; set; }
        public PaddingInfo Padding { get; set; }
        public DXFont Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public string StyleName { get; set; }
        public StylePriority StylePriority { get; } = new();
        public XRControlCollection<ExpressionBinding> ExpressionBindings { get; } = new();
        public XRControlCollection<XRControl> Controls { get; } = new();
        public object Tag { get; set; }
    }

    public class XRLabel : XRControl
    {
        public string TextFormatString { get; set; }
    }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; }
    }

    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }
        public float LineWidth { get; set; } = 1f;
    }

    public class XRShape : XRControl
    {
        public ShapeBase Shape { get; set; }
        public Color FillColor { get; set; }
        public bool Stretch { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public ImageSource ImageSource { get; set; }
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1d;
    }

    public class XRTableRow : XRControl
    {
        public double Weight { get; set; } = 1d;
        public XRControlCollection<XRTableCell> Cells { get; } = new();
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRControlCollection<XRTableRow> Rows { get; } = new();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
        public Type ReportSourceType { get; set; }
        public string ReportSourceUrl { get; set; }
        public XRControlCollection<ParameterBinding> ParameterBindings { get; } = new();
    }

    public class ParameterBinding
    {
        public ParameterBinding()
        {
        }

        public ParameterBinding(string parameterName, Parameter parameter)
        {
            ParameterName = parameterName;
            Parameter = parameter;
        }

        public ParameterBinding(string parameterName, object dataSource, string dataMember)
        {
            ParameterName = parameterName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string ParameterName { get; set; }
        public Parameter Parameter { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class MultiColumn
    {
        public int ColumnCount { get; set; } = 1;
        public float ColumnWidth { get; set; }
        public float ColumnSpacing { get; set; }
        public MultiColumnMode Mode { get; set; }
        public ColumnLayout Layout { get; set; }
    }

    public class HierarchyPrintOptions
    {
        public float Indent { get; set; }
    }

    public class ReportPrintOptions
    {
        public int DetailCountOnEmptyDataSource { get; set; } = 1;
        public bool PrintOnEmptyDataSource { get; set; } = true;
    }

    public class Band : XRControl
    {
        public MultiColumn MultiColumn { get; } = new();
        public HierarchyPrintOptions HierarchyPrintOptions { get; } = new();
        public bool PageBreak { get; set; }
    }

    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class DetailBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }

    public class GroupField
    {
        public GroupField()
        {
        }

        public GroupField(string fieldName, XRColumnSortOrder sortOrder = XRColumnSortOrder.Ascending)
        {
            FieldName = fieldName;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    public class GroupHeaderBand : Band
    {
        public GroupUnion GroupUnion { get; set; }
        public int Level { get; set; }
        public XRControlCollection<GroupField> GroupFields { get; } = new();
    }

    public class GroupFooterBand : Band
    {
        public GroupUnion GroupUnion { get; set; }
        public int Level { get; set; }
    }

    public class DetailReportBand : Band
    {
        public XRControlCollection<Band> Bands { get; } = new();
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public int Level { get; set; }
        public ReportPrintOptions ReportPrintOptions { get; } = new();
    }

    public class XtraReport : Band, ISupportInitialize
    {
        private const string LayoutRoot = "XtraReportsLayout";

        public XRControlCollection<Band> Bands { get; } = new();
        public ParameterCollection Parameters { get; } = new();
        public XRControlCollection<ParameterPanelLayoutItem> ParameterPanelLayoutItems { get; } = new();
        public XRControlCollection<XRControlStyle> StyleSheet { get; } = new();
        public XRControlCollection<IComponent> ComponentStorage { get; } = new();
        public XRControlCollection<CalculatedField> CalculatedFields { get; } = new();
        public ReportPrintOptions ReportPrintOptions { get; } = new();
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string DisplayName { get; set; }
        public DXMargins Margins { get; set; } = new();
        public int PageHeight { get; set; }
        public int PageWidth { get; set; }
        public bool Landscape { get; set; }
        public DXPaperKind PaperKind { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public float SnapGridSize { get; set; }
        public string Version { get; set; }
        public bool RequestParameters { get; set; } = true;

        private readonly Dictionary<Type, object> services = new();

        public void AddService(Type serviceType, object service) => services[serviceType] = service;

        public void RemoveService(Type serviceType) => services.Remove(serviceType);

        public object GetService(Type serviceType) => services.TryGetValue(serviceType, out var service) ? service : null;

        /// <summary>The report itself: the object the report designer works on.</summary>
        public XtraReport Report => this;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Writes the layout: the report's type and its parameters' values.
        /// </summary>
        public void SaveLayoutToXml(Stream stream)
        {
            var root = new XElement(LayoutRoot,
                new XAttribute("Type", GetType().AssemblyQualifiedName),
                new XAttribute("Name", Name ?? string.Empty),
                Parameters.Select(parameter => new XElement("Parameter",
                    new XAttribute("Name", parameter.Name ?? string.Empty),
                    new XAttribute("Value", Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty))));
            root.Save(stream);
        }

        /// <summary>
        /// Creates a report from a layout that <see cref="SaveLayoutToXml"/> wrote.
        /// </summary>
        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            var root = XElement.Load(stream);
            if (root.Name != LayoutRoot)
            {
                throw new InvalidOperationException("The stream holds no report layout.");
            }

            var type = Type.GetType((string)root.Attribute("Type"), throwOnError: true);
            if (!typeof(XtraReport).IsAssignableFrom(type) || !DeserializationSettings.IsTrusted(type))
            {
                throw new InvalidOperationException($"The report type '{type}' is not trusted.");
            }

            var report = (XtraReport)Activator.CreateInstance(type);
            report.Name = (string)root.Attribute("Name");
            // A loaded layout keeps its subreports' data sources in the report's own component storage.
            report.ComponentStorage.AddRange(DataSourceManager.GetDataSources<IComponent>(report, true).Except(DataSourceManager.GetDataSources<IComponent>(report, false)).ToList());
            if (loadState)
            {
                foreach (var element in root.Elements("Parameter"))
                {
                    var parameter = report.Parameters[(string)element.Attribute("Name")];
                    if (parameter != null)
                    {
                        parameter.ValueInfo = (string)element.Attribute("Value");
                    }
                }
            }

            return report;
        }

        /// <summary>
        /// Renders the report's text, bound to its data, as lines: one per visible control that shows text. The detail
        /// band repeats for each row of the report's data, a group header where its group fields' values change.
        /// </summary>
        public IReadOnlyList<string> RenderLines()
        {
            var lines = new List<string>();
            var rows = ReportDataBinder.ResolveRows(DataSource, DataMember).DefaultIfEmpty(null).ToList();
            var rowBands = Bands.Where(band => band is DetailBand or GroupHeaderBand).ToList();
            foreach (var band in Bands.Except(rowBands.Skip(1)))
            {
                if (band != rowBands.FirstOrDefault())
                {
                    RenderBand(band, rows[0], lines);
                    continue;
                }

                var groupValues = new Dictionary<Band, string>();
                foreach (var row in rows)
                {
                    foreach (var rowBand in rowBands)
                    {
                        var values = rowBand is GroupHeaderBand group
                            ? string.Join("\n", group.GroupFields.Select(field => ReportDataBinder.ReadPath(row, field.FieldName)))
                            : null;
                        if (values == null || !groupValues.TryGetValue(rowBand, out var previous) || previous != values)
                        {
                            RenderBand(rowBand, row, lines);
                        }

                        groupValues[rowBand] = values;
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Writes the rendered lines as a plain PDF document.
        /// </summary>
        public void ExportToPdf(Stream stream) => SimplePdfWriter.Write(stream, RenderLines());

        private void RenderBand(Band band, object row, List<string> lines)
        {
            if (!band.Visible)
            {
                return;
            }

            if (band is DetailReportBand detailReport)
            {
                var source = detailReport.DataSource is ObjectDataSource ? row : detailReport.DataSource;
                foreach (var childRow in ReportDataBinder.ResolveRows(source, detailReport.DataMember))
                {
                    foreach (var child in detailReport.Bands)
                    {
                        RenderBand(child, childRow, lines);
                    }
                }

                return;
            }

            foreach (var control in band.Controls)
            {
                RenderControl(control, row, lines);
            }
        }

        private void RenderControl(XRControl control, object row, List<string> lines)
        {
            if (!control.Visible)
            {
                return;
            }

            var text = control.Text;
            foreach (var binding in control.ExpressionBindings.Where(binding => binding.PropertyName == "Text"))
            {
                text = Convert.ToString(ReportDataBinder.Evaluate(binding.Expression, row, Parameters), System.Globalization.CultureInfo.CurrentCulture);
            }

            if (control is XRTable table)
            {
                foreach (var tableRow in table.Rows)
                {
                    var cells = tableRow.Cells.Select(cell => cell.ExpressionBindings.Where(b => b.PropertyName == "Text")
                        .Select(b => Convert.ToString(ReportDataBinder.Evaluate(b.Expression, row, Parameters), System.Globalization.CultureInfo.CurrentCulture))
                        .DefaultIfEmpty(cell.Text).Last());
                    lines.Add(string.Join(" | ", cells));
                }

                return;
            }

            if (control is XRSubreport subreport && subreport.ReportSource != null)
            {
                lines.AddRange(subreport.ReportSource.RenderLines());
                return;
            }

            if (!string.IsNullOrEmpty(text))
            {
                lines.Add(text);
            }

            foreach (var child in control.Controls)
            {
                RenderControl(child, row, lines);
            }
        }
    }

    /// <summary>
    /// Reads rows and values out of the report's data objects by member paths.
    /// </summary>
    internal static class ReportDataBinder
    {
        public static IEnumerable<object> ResolveRows(object dataSource, string dataMember)
        {
            // An object data source yields its own data member of the object it holds (e.g. a subservice's "Value").
            var value = dataSource is ObjectDataSource objectDataSource
                ? objectDataSource.DataSource is Type type ? type : ReadPath(objectDataSource.DataSource, objectDataSource.DataMember)
                : dataSource;
            if (value is Type)
            {
                return Array.Empty<object>();
            }

            value = ReadPath(value, dataMember);
            return value switch
            {
                null => Array.Empty<object>(),
                string text => new object[] { text },
                IEnumerable items => items.Cast<object>(),
                _ => new[] { value }
            };
        }

        public static object Evaluate(string expression, object row, ParameterCollection parameters)
        {
            expression = expression?.Trim() ?? string.Empty;
            if (expression.StartsWith("?"))
            {
                return parameters[expression[1..]]?.Value;
            }

            if (expression.StartsWith("[") && expression.EndsWith("]") && expression.IndexOf('[', 1) < 0)
            {
                var path = expression[1..^1];
                return path.StartsWith("Parameters.") ? parameters[path["Parameters.".Length..]]?.Value : ReadPath(row, path);
            }

            return System.Text.RegularExpressions.Regex.Replace(expression, @"\[([^\]]+)\]", match => Convert.ToString(ReadPath(row, match.Groups[1].Value)));
        }

        public static object ReadPath(object value, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return value;
            }

            foreach (var member in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }

                var property = value.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
                value = property?.GetValue(value);
            }

            return value;
        }
    }

    /// <summary>
    /// A minimal PDF 1.4 writer: one Helvetica text line per rendered line, A4 pages.
    /// </summary>
    internal static class SimplePdfWriter
    {
        private const int LinesPerPage = 60;

        public static void Write(Stream stream, IReadOnlyList<string> lines)
        {
            var pages = lines.Count == 0
                ? new List<IReadOnlyList<string>> { Array.Empty<string>() }
                : lines.Chunk(LinesPerPage).Select(chunk => (IReadOnlyList<string>)chunk).ToList();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => $"{4 + i * 2} 0 R")) + $"] /Count {pages.Count} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var page in pages)
            {
                var content = new System.Text.StringBuilder("BT /F1 10 Tf 40 800 Td 13 TL\n");
                foreach (var line in page)
                {
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                }

                content.Append("ET");
                var contentNumber = objects.Count + 2;
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {contentNumber} 0 R >>");
                objects.Add($"<< /Length {Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
            }

            var output = new System.Text.StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Latin1.GetByteCount(output.ToString()));
                output.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }

            var xref = Latin1.GetByteCount(output.ToString());
            output.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                output.Append($"{offset:D10} 00000 n \n");
            }

            output.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            var bytes = Latin1.GetBytes(output.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static System.Text.Encoding Latin1 => System.Text.Encoding.Latin1;

        private static string Escape(string line) =>
            line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ");
    }
}

namespace DevExpress.XtraReports
{
    using DevExpress.XtraReports.UI;

    public static class DataSourceManager
    {
        /// <summary>
        /// The data sources of the report (and, unless <paramref name="includeSubReports"/> is false, of its
        /// subreports): the report's own and those of its detail report bands.
        /// </summary>
        public static IEnumerable<T> GetDataSources<T>(XtraReport report, bool includeSubReports)
        {
            var found = new List<T>();
            Collect(report, includeSubReports, found);
            return found.Distinct().ToList();
        }

        private static void Collect<T>(XtraReport report, bool includeSubReports, List<T> found)
        {
            if (report.DataSource is T own)
            {
                found.Add(own);
            }

            found.AddRange(report.ComponentStorage.OfType<T>());
            foreach (var band in report.Bands)
            {
                Visit(band, includeSubReports, found);
            }
        }

        private static void Visit<T>(XRControl control, bool includeSubReports, List<T> found)
        {
            if (control is DetailReportBand detail)
            {
                if (detail.DataSource is T source)
                {
                    found.Add(source);
                }

                foreach (var band in detail.Bands)
                {
                    Visit(band, includeSubReports, found);
                }
            }

            if (includeSubReports && control is XRSubreport subreport && subreport.ReportSource != null)
            {
                Collect(subreport.ReportSource, true, found);
            }

            foreach (var child in control.Controls)
            {
                Visit(child, includeSubReports, found);
            }
        }
    }
}
