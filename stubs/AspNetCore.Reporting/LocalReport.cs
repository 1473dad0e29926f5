// Stand-in for AspNetCore.Reporting's LocalReport, RenderType and ReportResult (the RDLC report
// runner), which no registry here serves. Only the members the project calls. It loads the .rdlc
// template (so a missing or broken template fails as with the real library), keeps the data
// sources and renders them to PDF as plain text: the report's parameters, then each data source
// with one line per row. The template's layout itself is not drawn.
using System.Data;
using System.Text;
using System.Xml.Linq;

namespace AspNetCore.Reporting;

public enum RenderType
{
    Pdf
}

public class ReportResult
{
    public ReportResult(byte[] mainStream)
    {
        MainStream = mainStream;
    }

    public byte[] MainStream { get; }
}

public class LocalReport
{
    private readonly string reportPath;
    private readonly List<KeyValuePair<string, DataTable>> dataSources = new();

    public LocalReport(string reportPath)
    {
        this.reportPath = reportPath;
    }

    public void AddDataSource(string dataSourceName, DataTable dataTable)
    {
        dataSources.Add(new KeyValuePair<string, DataTable>(dataSourceName, dataTable));
    }

    public ReportResult Execute(RenderType renderType, int pageIndex = 1, Dictionary<string, string> parameters = null, string findString = "")
    {
        var template = XDocument.Load(reportPath);
        var lines = new List<string> { Path.GetFileNameWithoutExtension(reportPath), string.Empty };

        foreach (var parameter in parameters ?? new Dictionary<string, string>())
        {
            lines.Add($"{parameter.Key}: {parameter.Value}");
        }

        // Data sets are printed in the order the template declares them; ones it does not name follow.
        var declared = template.Descendants().Where(e => e.Name.LocalName == "DataSet").Select(e => (string)e.Attribute("Name")).ToList();
        foreach (var dataSource in dataSources.OrderBy(d => declared.IndexOf(d.Key) < 0 ? int.MaxValue : declared.IndexOf(d.Key)))
        {
            lines.Add(string.Empty);
            lines.Add(dataSource.Key);
            if (dataSource.Value == null)
            {
                continue;
            }

            foreach (DataRow row in dataSource.Value.Rows)
            {
                lines.Add(string.Join("; ", dataSource.Value.Columns.Cast<DataColumn>().Select(c => $"{c.ColumnName}: {row[c]}")));
            }
        }

        using var stream = new MemoryStream();
        SimplePdfWriter.Write(stream, lines.Skip(Math.Max(0, pageIndex - 1) * SimplePdfWriter.LinesPerPage).ToList());
        return new ReportResult(stream.ToArray());
    }
}

/// <summary>
/// Writes text lines as a minimal PDF with the built-in Helvetica font, 60 lines to an A4 page.
/// </summary>
internal static class SimplePdfWriter
{
    public const int LinesPerPage = 60;

    public static void Write(Stream stream, IReadOnlyList<string> lines)
    {
        var pages = lines.Count == 0
            ? new List<string[]> { Array.Empty<string>() }
            : lines.Chunk(LinesPerPage).ToList();
        var objects = new List<string>
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => $"{4 + i * 2} 0 R")) + $"] /Count {pages.Count} >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
        };
        foreach (var page in pages)
        {
            var content = new StringBuilder("BT /F1 10 Tf 40 800 Td 13 TL\n");
            foreach (var line in page)
            {
                content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            }

            content.Append("ET");
            var contentNumber = objects.Count + 2;
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {contentNumber} 0 R >>");
            objects.Add($"<< /Length {Encoding.Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
        }

        var output = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Count; i++)
        {
            offsets.Add(Encoding.Latin1.GetByteCount(output.ToString()));
            output.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }

        var xref = Encoding.Latin1.GetByteCount(output.ToString());
        output.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
        {
            output.Append($"{offset:D10} 00000 n \n");
        }

        output.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        var bytes = Encoding.Latin1.GetBytes(output.ToString());
        stream.Write(bytes, 0, bytes.Length);
    }

    private static string Escape(string line) =>
        line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ");
}
