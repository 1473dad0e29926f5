/*
 * Mutable data record for one node of a diagram tree: its title and text lines, an optional image
 * with a caption drawn over it, a two-part table header, outline style, and an edge label with its
 * own style. Children nests further nodes, so a root instance holds the whole tree. Nothing here
 * draws the node or checks any of the values.
 */
using Common.Enums.EntityEnums;

namespace Services.Diagrams
{
    public sealed class DiagramNode
    {
        /// <summary>
        /// Each new instance gets "n" followed by the 32 hex digits of a fresh Guid with no
        /// hyphens, so ids differ unless they are set by hand.
        /// </summary>
        public string Id { get; set; } = $"n{Guid.NewGuid():N}";
        public string Title { get; set; } = "";
        public System.Collections.Generic.List<string> Lines { get; } = new();

        /// <summary>
        /// Type and Rank stay null until they are assigned.
        /// </summary>
        public OrganogramAreaTypeEnum? Type { get; set; } = null;
        public int? Rank { get; set; } = null;

        public NodeShape Shape { get; set; } = NodeShape.Box;
        public System.Collections.Generic.List<DiagramNode> Children { get; } = new();

        public byte[]? ImageBytes { get; set; } = null;
        public string? ImageId { get; set; } = null;
        public string? ImageBase64 { get; set; } = null;

        // Подпись на картинке и ее стиль
        public string? ImageText { get; set; } = null;
        public string ImageMimeType { get; set; } = "image/png";
        public int ImageWidth { get; set; } = 32;
        public int ImageHeight { get; set; } = 32;
        public string ImageTextColor { get; set; } = "#ffffff"; // Цвет текста поверх картинки
        public int ImageTextSize { get; set; } = 12;
        public bool ImageTextBold { get; set; } = true;

        // Шапка таблицы-узла
        public string? HeaderTop { get; set; } = null;
        public string? HeaderBottom { get; set; } = null;
        public string? HeaderBottomHtml { get; set; } = null;

        public string HeaderBg { get; set; } = "#fff";
        public string HeaderFg { get; set; } = "#111";

        // Контур узла
        public bool Dashed { get; set; } = false;
        public string StrokeColor { get; set; } = "#333";
        public int StrokeWidth { get; set; } = 1;
        public bool HideStroke { get; set; } = false;

        // Надпись у связи
        public string? EdgeLabel { get; set; } = null;
        public string EdgeColor { get; set; } = "#000";
        public int EdgeWidth { get; set; } = 1;
        public bool EdgeDashed { get; set; } = false;
    }
}
