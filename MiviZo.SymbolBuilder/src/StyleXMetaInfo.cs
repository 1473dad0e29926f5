namespace MiviZo.SymbolBuilder;

using global::Common.Attributes;
using global::MiviZo.SymbolBuilder.Common.Attributes;
using SQLite;
/// <summary>
/// Stylx Metadaten der Symbolzusammenstellung (Stylx-Datei)
/// Dateinamen der Stylx-Datei'en mit nur einem Wort (z.B. Gabentische)
/// ansonsten müssen die Datei im DBSearch angepasst werden
/// </summary>
/// <param name="DictionaryName"></param>
/// <param name="Script"></param>
/// <param name="Version"></param>
/// <param name="DictionaryVersion"></param>
/// <param name="SymbolType"></param>
internal sealed record StyleXMetaInfo(
        string DictionaryName,
        string Script,
        string Version,
        string DictionaryVersion,
        ESymbolType SymbolType
    )
{
    /// <summary>
    /// Reads the key/value rows of the style file's meta table; any missing key becomes an empty
    /// string.
    /// </summary>
    public static async Task<StyleXMetaInfo> FromStyleFile(string dbPath)
    {
        using var sqliteConnection = new SQLiteConnection(dbPath, true);
        var cmd = sqliteConnection.CreateCommand("SELECT * FROM meta");
        var metaInfos = cmd.ExecuteQuery<StyleXMetaInfoInternal>();

        var name = metaInfos.FirstOrDefault(n => n.Key == "dictionary_name")?.Value ?? string.Empty;
        var script = metaInfos.FirstOrDefault(n => n.Key == "dictionary_script")?.Value ?? string.Empty;
        var version = metaInfos.FirstOrDefault(n => n.Key == "version")?.Value ?? string.Empty;
        var dictionaryVersion = metaInfos.FirstOrDefault(n => n.Key == "dictionary_version")?.Value ?? string.Empty;


        // The symbol type is the first enum value whose StyleXMeta dictionary name prefixes the
        // file's dictionary name; with no match the enum's default value is used. Every enum value
        // needs that attribute or the lookup throws.
        var symbolType = Enum.GetValues<ESymbolType>().FirstOrDefault(n => name.StartsWith(n.GetAttributeOfType<StyleXMetaAttribute>()!.DictionaryName));

        return new StyleXMetaInfo(name, script, version, dictionaryVersion, symbolType);
    }

    private class StyleXMetaInfoInternal
    {
        public string Key { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
