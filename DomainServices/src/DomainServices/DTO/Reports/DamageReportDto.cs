/*
 * Damage entry for a report, pairing an area id and an optional count with its symbol details, an
 * optional raw file as bytes, and editing and visibility flags.
 */
namespace DomainServices.Dto.Reports
{
    public class DamageReportDto
    {
        public int AreaId { get; set; }
        public int? Count { get; set; }

        public bool EditMode { get; set; }

        public byte[] File { get; set; }

        public int Id { get; set; }

        public bool IsNotifying { get; set; }

        public bool ReadonlyMode { get; set; }

        public string Symbol { get; set; }

        public string SymbolFullPath { get; set; }

        public string SymbolGroup { get; set; }

        public bool SymbolVisbility { get; set; }
    }
}
