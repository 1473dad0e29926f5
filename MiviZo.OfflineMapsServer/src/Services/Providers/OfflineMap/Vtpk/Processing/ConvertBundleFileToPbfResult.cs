namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.Processing
{
    /// <summary>
    /// Результат конвертации .bundle в набор .pbf
    /// </summary>
    public class ConvertBundleFileToPbfResult
    {
        /// <summary>
        /// Не удачно обработанные тайлы.
        /// </summary>
        public List<VtpkTileInfo> FailedTiles { get; set; }
    }
}
