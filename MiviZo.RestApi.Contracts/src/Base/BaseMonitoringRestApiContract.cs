namespace MiviZo.RestApi.Contracts.Base;

/// <summary>
/// Базовый класс для мониторингов
/// </summary>
public class BaseMonitoringRestApiContract
{
    /// <summary>
    /// ИД ресурса
    /// </summary>
    public Guid ResourceId { get; set; }

    /// <summary>
    /// ИД монотиринга
    /// </summary>
    public string MonitoringId { get; set; } = null!;
}
