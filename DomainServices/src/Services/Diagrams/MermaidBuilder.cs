using System.Text;
using Services.Diagrams;

namespace Services.Diagrams;

/// <summary>
/// Služba pro vytvoření diagramu ve formátu pro Mermaid viz https://mermaid.js.org/
/// </summary>
public static class MermaidBuilder
{
    /// <summary>
    /// Služba pro tvorbu diagramu ve formátu pro Mermaid
    /// </summary>
    /// <param name="roots">Kořenové uzly</param>
    /// <param name="rankdir"></param>
    /// <param name="htmlLabels"></param>
    /// <param name="nodeSpacing"></param>
    /// <param name="rankSpacing"></param>
    /// <param name="maxTextSize"></param>
    /// <returns></returns>
    public static string Build(
        IEnumerable<DiagramNode> roots, 
        string rankdir = "TB", 
        bool htmlLabels = true, 
        int nodeSpacing = 60, 
        int rankSpacing = 70,
        int maxTextSize = 200_000)
    {
        var declared = new HashSet<string>();
        var sb = new StringBuilder();

        var visited = new HashSet<string>();
        var edges = new HashSet<(string from, string to)>();
        // linkStyle musí použít index ŘÁDKU HRANY; sbíráme zvlášť
        var edgesList = new List<(string from, string to, string color, int width, bool dashed, string? label)>();

        var icons = BuildIconRegistry(Flatten(roots)); // dictionary iconId -> dataUrl
        var iconCss = BuildIconCss(icons);

        // trik:  Correctly escape the CSS string by replacing double quotes with escaped quotes (") and backslashes (\) 
        var themeCssEscaped = EscapeForInit(iconCss);

        // Nastavení global design
        sb.AppendLine("%%{init: { " +
                      $"\"maxTextSize\": {maxTextSize}, " +
                      "\"securityLevel\": \"loose\", " +
                      $"\"themeCSS\": \"{themeCssEscaped}\", " +     
                      $"\"flowchart\": {{ \"htmlLabels\": {htmlLabels.ToString().ToLower()}, " +
                      $"\"nodeSpacing\": {nodeSpacing}, \"rankSpacing\": {rankSpacing} }} " +   // <-- include nodeSpacing
                      "}}%%");

        sb.AppendLine($"flowchart {rankdir}");

        foreach (var root in roots)
            Walk16(root);

        // Font pro uzly nastavíme jako oddělenou classDef (ne na začátku)
        // dílčí úprava – třída nodeTxt načtena na konec souboru
        sb.AppendLine("classDef nodeTxt fill:#fff,color:#111;");

        // Jakmile máte celý diagram, teprve teď emitujte linkStyle
        for (int idx = 0; idx < edgesList.Count; idx++)
        {
            var e = edgesList[idx];
            var styles = new List<string>();
            if (!string.IsNullOrWhiteSpace(e.color)) styles.Add($"stroke:{Css(e.color!)}");
            if (e.width > 0) styles.Add($"stroke-width:{e.width}px");
            if (e.dashed) styles.Add("stroke-dasharray:6 3");

            if (styles.Count > 0)
                sb.AppendLine($"linkStyle {idx} {string.Join(",", styles)}");
        }

        return sb.ToString();

        // --- pomocné lokální funkce ---
        void EmitDecl16(DiagramNode n)
        {
            if (!declared.Add(n.Id)) return;

            // 1) Deklarace uzlu
            sb.AppendLine(NodeDecl(n, htmlLabels));

            // 2) Barvu rámu a rámeček aplikujeme na STEJNÝ kus textu
            if (n.HideStroke)
            {
                // "průhledný"/nulový stroke – ruší i případně aktivní .nodeTxt stroke
                sb.AppendLine($"style {Q(n.Id)} stroke-width:0;");
            }
            else
            {
                var styl = new List<string>();
                if (!string.IsNullOrWhiteSpace(n.StrokeColor)) styl.Add($"stroke:{Css(n.StrokeColor!)}");
                if (n.StrokeWidth > 0) styl.Add($"stroke-width:{n.StrokeWidth}px");
                if (styl.Count > 0)
                    sb.AppendLine($"style {Q(n.Id)} {string.Join(",", styl)}");
            }
        }

        void Walk16(DiagramNode n)
        {
            if (!visited.Add(n.Id)) return;
            EmitDecl16(n);

            foreach (var c in n.Children)
            {
                EmitDecl16(c);
                if (edges.Add((n.Id, c.Id)))
                {
                    // linkStyle – nastavíme defaultní a přepíšeme na hraně
                    var defColor = !string.IsNullOrWhiteSpace(n.EdgeColor) ? n.EdgeColor! : "#fff";
                    var effectiveWidth = c.EdgeWidth > 0 ? c.EdgeWidth : n.EdgeWidth;
                    var effectiveDashed = c.EdgeDashed || n.EdgeDashed;
                    var effectiveLabel = !string.IsNullOrWhiteSpace(c.EdgeLabel) ? c.EdgeLabel : n.EdgeLabel;
                    if (string.IsNullOrWhiteSpace(effectiveLabel))
                        sb.AppendLine($"{Q(n.Id)} --> {Q(c.Id)}");
                    else
                        sb.AppendLine($"{Q(n.Id)} -->|{E(effectiveLabel)}| {Q(c.Id)}");
                    edgesList.Add((n.Id, c.Id, defColor, effectiveWidth, effectiveDashed, effectiveLabel));
                }

                Walk16(c);
            }
        }

    }

    public static string Build(DiagramNode root, string rankdir = "TB", bool htmlLabels = true)
        => Build(new[] { root }, rankdir, htmlLabels);
    
    // --- pomocné funkce

    private static string NodeDecl(DiagramNode n, bool htmlLabels)
    {
        // hexagon/diamond zatím textově
        if (n.Shape == NodeShape.Hexagon || n.Shape == NodeShape.Diamond)
        {
            var simple = SimpleTextLabel(n, curlyShape: true);
            return n.Shape == NodeShape.Hexagon
                ? $"{Q(n.Id)}{{{{{simple}}}}}:::nodeTxt"
                : $"{Q(n.Id)}{{{simple}}}:::nodeTxt";
        }

        var label = BuildLabel(n);
        return $"{Q(n.Id)}[\"{label}\"]:::nodeTxt";
    }
    
private static string BuildLabel(DiagramNode n)
{
    // 1) Změřte jednu hodnotu šířky rámu
    int b = 2; // šířka rámu v px

    // 2) Připravte CSS styl rámů (barva jako HEX bez uvozovek)
    string headerBg = Css(n.HeaderBg ?? "#fff");
    string headerFg = Css(n.HeaderFg ?? "#111");

    int iW = Math.Max(1, n.ImageWidth);
    int iH = Math.Max(1, n.ImageHeight);

    // 3) HTML snippet – používáme border stylu:

    var sb = new StringBuilder();
    sb.Append("<div style='display:block;'>");
    string borderStyle = n.Dashed ? "dashed" : "solid";
    sb.Append($"<table style='width: 100% ;border-collapse:collapse;border:{b}px {borderStyle}  '>");
    sb.Append($"<tr style='background:{headerBg};color:{headerFg}'>");

    // levá buňka – ikona + volitelný text
    sb.Append($"<td style='border:{b}px {borderStyle}  ;vertical-align:middle;'>");
    sb.Append($"  <div style='position:relative;width:{iW}px;height:{iH}px;display:flex'>");
    if (!string.IsNullOrWhiteSpace(n.ImageId))
        sb.Append($"    <span class='icon icon-{Css(n.ImageId!)}' style='display:block;width:100%;height:100%'></span>");

    if (!string.IsNullOrWhiteSpace(n.ImageText))
    {
        int fw = n.ImageTextBold ? 700 : 400;
        sb.Append($"    <span class='icon-txt' style='font-weight:{fw};font-size:{n.ImageTextSize}px'>{E(n.ImageText!)}</span>");
    }
    sb.Append("  </div></td>");

    // pravá buňka – titulek + volitelný pod-řádek
    sb.Append($"<td style='border:{b}px {borderStyle}  ;vertical-align:middle;'>");
    // top header: two lines – header (HeaderTop) first line, Title below, optional bottom line below
    if (!string.IsNullOrWhiteSpace(n.HeaderTop))
        sb.Append($"<div style='font-weight:600;line-height:1.1'>{E(n.HeaderTop!)}</div>");
    sb.Append($"<div style='font-weight:700;line-height:1.15'>{E(n.Title)}</div>");
    if (!string.IsNullOrWhiteSpace(n.HeaderBottomHtml))
        sb.Append($"<div style='font-weight:700;line-height:1.1'>{(n.HeaderBottomHtml!)}</div>");
    else if (!string.IsNullOrWhiteSpace(n.HeaderBottom))
        sb.Append($"<div style='font-weight:700;line-height:1.1'>{E(n.HeaderBottom!)}</div>");
    sb.Append("</td></tr>");

        // dolní sloupec – Lines[0..n-1] ve stejném rámečku
        foreach (var line in n.Lines.Where(l => !string.IsNullOrWhiteSpace(l)))
        sb.Append($"<tr><td colspan='2' style='border:{b}px {borderStyle}  ;'>{E(line)}</td></tr>");

    sb.Append("</table></div>");

    string labelHtml = sb.ToString();
    return labelHtml;
}

    private static string SimpleTextLabel(DiagramNode n, bool curlyShape)
    {
        var sb = new StringBuilder();
        if (!string.IsNullOrWhiteSpace(n.Title)) sb.Append(n.Title);
        foreach (var l in n.Lines) if (!string.IsNullOrWhiteSpace(l)) sb.Append("\\n").Append(l);
        var content = sb.ToString();
        if (string.IsNullOrWhiteSpace(content)) content = "\u00A0";

        // pro tvary {} a {{}} nahradíme složené závorky za zaoblené
        if (curlyShape) content = content.Replace("{", "(").Replace("}", ")");

        return content.Replace("&", "&amp;")
            .Replace("<", "&lt;")
            .Replace(">", "&gt;")
            .Replace("\"", "&quot;")
            .Replace("(", "#40;")
            .Replace(")", "#41;");
    }
    
    
    // ====== Ikony: pomocné metody ======
    private static Dictionary<string,string> BuildIconRegistry(IEnumerable<DiagramNode> nodes)
    {
        var dict = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);
        foreach (var n in nodes)
        {
            if (string.IsNullOrWhiteSpace(n.ImageId)) continue;
            if (dict.ContainsKey(n.ImageId)) continue;

            var bytes = n.ImageBytes;
            if ((bytes == null || bytes.Length == 0) && !string.IsNullOrWhiteSpace(n.ImageBase64))
            {
                try { bytes = Convert.FromBase64String(n.ImageBase64!); } catch { bytes = null; }
            }
            if (bytes == null || bytes.Length == 0) continue;

            var mime = string.IsNullOrWhiteSpace(n.ImageMimeType) ? "image/png" : n.ImageMimeType!;
            var b64 = Convert.ToBase64String(bytes);
            var dataUrl = $"data:{mime};base64,{b64}";
            dict[n.ImageId] = dataUrl;
        }
        return dict;
    }

    private static string BuildIconCss(Dictionary<string,string> icons)
    {
        var css = new StringBuilder();
        css.Append("\r\n .icon{position:relative;display:inline-block;background-repeat:no-repeat;background-position:center;background-size:contain}\r\n .icon-txt{position:absolute;inset:0;display:flex;align-items:center;justify-content:center;text-shadow:0 1px 1px rgba(0,0,0,.35)}");
        foreach (var kv in icons)
        {
            var cls = Css(kv.Key);
            var url = kv.Value.Replace("\"", "%22");
            css.Append($".icon-{cls}{{background-image:url(\"{url}\")}}");
        }
        return css.ToString();
    }

    private static IEnumerable<DiagramNode> Flatten(IEnumerable<DiagramNode> roots)
    {
        var stack = new Stack<DiagramNode>(roots);
        while (stack.Count > 0)
        {
            var n = stack.Pop();
            yield return n;
            if (n.Children != null) foreach (var c in n.Children) stack.Push(c);
        }
    }
    
    private static string EscapeForInit(string css) =>
        css.Replace("\\", "\\\\")      // escapni backslash
            .Replace("\"", "\\\"")      // escapni uvozovky
            .Replace("\r", "")
            .Replace("\n", " ");
    private static string Q(string id) => id.Replace("-", "_").Replace(".", "_");
    private static string E(string s) => (s ?? "")
        .Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
        .Replace("\"", "&quot;").Replace("(", "#40;").Replace(")", "#41;");
    private static string Css(string s) => (s ?? "").Replace("\"", "").Replace("'", "");
}
