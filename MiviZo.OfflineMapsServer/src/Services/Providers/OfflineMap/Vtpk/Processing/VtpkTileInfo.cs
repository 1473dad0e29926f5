namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.Processing
{
    /// <summary>
    /// Описывает тайл.
    /// </summary>
    public class VtpkTileInfo
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="zoomLevel">Уровень зума.</param>
        /// <param name="row">Номер ряда тайла.</param>
        /// <param name="column">Номер клетки ряда тайла.</param>
        public VtpkTileInfo(int zoomLevel, long row, long column)
        {
            // Row, column and zoom are fixed at construction. Offset and size are filled in later,
            // per bundle.
            this.ZoomLevel = zoomLevel;
            this.Row = row;
            this.Column = column;
        }

        /// <summary>
        /// Уровень зуммирования.
        /// </summary>
        public int ZoomLevel { get; private set; }

        /// <summary>
        /// Номер ряда.
        /// </summary>
        public long Row { get; private set; }

        /// <summary>
        /// Номер клетки в ряде.
        /// </summary>
        public long Column { get; private set; }

        /// <summary>
        /// Смещение начала чтения Tile-а в файле .bundle относительно начала бандла.
        /// </summary>
        public long TileOffset { get; set; }

        /// <summary>
        /// Размер Tile-а в файле .bundle.
        /// </summary>
        public int TileSize { get; set; }
    }
}
