namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.Processing
{
    /// <summary>
    /// Инфо о финальном бандле.
    /// </summary>
    public class VtpkBundleFileInfo
    {
        /// <summary>
        /// Путь к бандлу.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Номер клетки, начиная с которой идет упаковка Tile-ов в Bundle-е.
        /// </summary>
        public long StartColumn { get; set; }

        /// <summary>
        /// Номер ряда, начиная с которого идет упаковка Tile-ов в Bundle-е.
        /// </summary>
        public long StartRow { get; set; }

        /// <summary>
        /// Уровень зума.
        /// </summary>
        public int ZoomLevel { get; set; }
    }
}
