namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt pro přenos dat souboru
/// </summary>
[Serializable]
public class DownloadResultContract
{
    /// <summary>
    /// Název souboru
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// Typ obsahu dokumentu (image/jpeg)
    /// </summary>
    public string MimeType { get; set; } = null!;

    /// <summary>
    /// Velikost dokumentu v Bytech.
    /// </summary>
    public long SizeBytes { get; set; }

    /// <summary>
    /// Obsah dokumentu
    /// </summary>
    public byte[] Content { get; set; } = null!;
}
