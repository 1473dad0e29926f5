using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt reprezentující soubor přenášený jako součást requestu
/// </summary>
public class FormFileContract
{
    /// <summary>
    /// Název souboru
    /// </summary>
    public string? FileName { get; set; }

    /// <summary>
    /// Typ obsahu souboru
    /// </summary>
    public string? ContentType { get; set; }

    /// <summary>
    /// Data souboru
    /// </summary>
    public byte[]? Data { get; set; }
}
