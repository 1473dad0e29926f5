/*
 * Loads a style database and turns it into a symbol interpreter. It reads meta info, checks its
 * versions, and reads two semicolon-separated CSV files from a sibling Gruppenwerte folder: one
 * gives the field header, the other the value combinations. It also compiles the meta script into
 * an Arcade evaluator. Callers then evaluate a symbol definition to a key string, resolve that
 * string into ITEMS rows in the same database, or list the recommended combinations keyed by field
 * name.
 */
using System.Collections.Immutable;
using System.Globalization;
using System.IO.Compression;
using System.Text;
using Common.Attributes;
using MiviZo.SymbolBuilder.Common.Attributes;
using MiviZo.SymbolBuilder.Common.Exceptions;
using MiviZo.SymbolBuilder.Entities;
using MiviZo.SymbolBuilder.Models;
using MiviZo.SymbolBuilder.Services.Arcade;
using CsvHelper;
using CsvHelper.Configuration;
using Esri.ArcGISRuntime.Geometry;
using Jint;
using Jint.Runtime;
using SQLite;

namespace MiviZo.SymbolBuilder.Services
{
    internal class StyleXInterpreter
    {
        /// <summary>
        /// Both version checks are prefix tests, so a meta Version of "1.4" passes the first.
        /// </summary>
        const string VersionCheck = "1";
        const string DictionaryVersion = "3";

        /// <summary>
        /// File-name prefixes; each is matched together with a case-insensitive ".csv" extension.
        /// </summary>
        const string CombinationFileFeldgruppe = "Feldgruppe";
        const string CombinationFileGruppenwerte = "Gruppenwerte";


        public string Name => MetaInfo.DictionaryName;

        StyleXMetaInfo MetaInfo { get; }

        IArcadeScriptEvaluator Evaluator { get; }

        public SymbolGroupHeaderDefinition? HeaderDefinition { get; set; }

        public List<SymbolGroupValueDefinition>? RecommendedValueCombinations { get; set; }

        public ESymbolType SymbolType => MetaInfo.SymbolType;

        public Dictionary<string, List<string>>? ValueGroups { get; set; }

        /// <summary>
        /// Used only by EvaluateSymbolItems, which opens a new SQLite connection on this path for
        /// each call.
        /// </summary>
        public required string DbPath { get; init; }

        /// <summary>
        /// Private, so instances come only from FromStyleFile, which supplies the evaluator and the
        /// CSV data.
        /// </summary>
        private StyleXInterpreter(StyleXMetaInfo metaInfo, IArcadeScriptEvaluator evaluator)
        {
            Evaluator = evaluator;
            MetaInfo = metaInfo;
        }


        public static async Task<StyleXInterpreter> FromStyleFile(string dbPath)
        {
            StyleXMetaInfo meta = await StyleXMetaInfo.FromStyleFile(dbPath);

            // The versions are checked before any CSV is read or script compiled, so an
            // unsupported file fails early.
            if (!meta.Version.StartsWith(VersionCheck) || !meta.DictionaryVersion.StartsWith(DictionaryVersion))
                throw  new StyleXVersionNotSupported(meta.Version, meta.DictionaryVersion);


            var (grpfelder, grpwerte) = LoadValueCombinations(dbPath, meta);

            // Each value combination is handed to the header definition before both are stored on
            // the instance.
            foreach (var vc in grpwerte)
            {
                grpfelder.AddValues(vc);
            }

            IArcadeScriptEvaluator evaluator = await ArcadeScriptEvaluatorFactory.CreateAsync(meta.Script);


            return new StyleXInterpreter(meta, evaluator)
            {
                RecommendedValueCombinations = grpwerte.ToList(),
                HeaderDefinition = grpfelder,
                DbPath = dbPath
            };
        }

        static (SymbolGroupHeaderDefinition, List<SymbolGroupValueDefinition>) LoadValueCombinations(
            string stylxPath, StyleXMetaInfo meta)
        {
            var baseDir = Path.GetDirectoryName(stylxPath) ?? throw StyleXCombinationFileMissing.NoBasePath(meta.DictionaryName);
            // The folder is resolved relative to the style file's directory, so it sits beside
            // that directory, not inside it.
            var dir     = new DirectoryInfo(Path.Combine(baseDir, "../Gruppenwerte"));

            if (!dir.Exists)
                throw StyleXCombinationFileMissing.NoBasePath(meta.DictionaryName);
            var attr = meta.SymbolType.GetAttributeOfType<StyleXMetaAttribute>();
            if (attr == null)
                throw StyleXCombinationFileMissing.SymboleTypeNotSupported(meta.DictionaryName);

            // The symbol type's FileMatcher narrows the folder to files containing it anywhere in
            // the name; both CSVs are then picked from this set.
            var files = dir.GetFiles("*" +attr.FileMatcher  + "*");

            // The header file is read before the value file, so a missing Feldgruppe file is
            // reported first. Only its first record is used, and an empty file yields a blank
            // definition.
            var symbolGroupHeaderDef = GetSymbolGroupHeaderDefinitions(meta, files)
                                           .FirstOrDefault() ??
                                       new SymbolGroupHeaderDefinition();

            var listOfSymbolGroups = GetSymbolGroupValueDefinitions(meta, files);
            return (symbolGroupHeaderDef, listOfSymbolGroups);
        }

        static List<SymbolGroupValueDefinition> GetSymbolGroupValueDefinitions(StyleXMetaInfo meta, FileInfo[] files)
        {
            var gruppenwerte = files.FirstOrDefault(n=>n.Name.StartsWith(CombinationFileGruppenwerte) && n.Extension.Equals(".csv", StringComparison.OrdinalIgnoreCase));
            if (gruppenwerte is not { Exists: true })
                throw StyleXCombinationFileMissing.Gruppenwerte(meta.DictionaryName);

            var encoding = GetEncoding(gruppenwerte.FullName);
            var config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord      = true,
                PrepareHeaderForMatch = SymbolGroupValueDefinitionCsvMap.PrepHeaderMatching,
                Delimiter            = ";",
                Encoding            = encoding
            };

            using var reader = new StreamReader(gruppenwerte.FullName,encoding);
            using var csv    = new CsvReader(reader, config);

            csv.Read();
            csv.ReadHeader();       // <-- ensures csv.Context.HeaderRecord is populated
            var allHeaders      = csv.Context.HeaderRecord!;
            // The map is registered after the header is read because its constructor needs the
            // actual column names to find the numbered CV_VALUE and DESCRIPTION columns; headers
            // are uppercased by PrepareHeaderForMatch, so matching ignores case.
            csv.Configuration.RegisterClassMap(new SymbolGroupValueDefinitionCsvMap(allHeaders));

            // GetRecords is lazy, so ToList must run before the using declarations dispose the
            // reader at method exit.
            return csv.GetRecords<SymbolGroupValueDefinition>().ToList();
        }

        private static List<SymbolGroupHeaderDefinition> GetSymbolGroupHeaderDefinitions(StyleXMetaInfo meta, FileInfo[] files)
        {
            var feldgruppe = files.FirstOrDefault(n=>n.Name.StartsWith(CombinationFileFeldgruppe) && n.Extension.Equals(".csv", StringComparison.OrdinalIgnoreCase));
            if (feldgruppe is not { Exists: true })
                throw StyleXCombinationFileMissing.Feldgruppe(meta.DictionaryName);
            var encoding = GetEncoding(feldgruppe.FullName);
            var config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord      = true,
                PrepareHeaderForMatch = SymbolGroupHeaderDefinitionCsvMap.PrepHeaderMatching,
                Delimiter            = ";",
                Encoding            = encoding
            };

            using var reader = new StreamReader(feldgruppe.FullName,encoding);
            using var csv    = new CsvReader(reader, config);

            csv.Read();
            csv.ReadHeader();       // <-- ensures csv.Context.HeaderRecord is populated
            var allHeaders      = csv.Context.HeaderRecord!;


            // The map scans the header list for FIELD-prefixed columns, so it too must be built
            // after ReadHeader.
            csv.Configuration.RegisterClassMap(new SymbolGroupHeaderDefinitionCsvMap(allHeaders));
            return csv.GetRecords<SymbolGroupHeaderDefinition>().ToList();
        }

        public async Task<string> EvaluateAsync(SymbolDefinition symbolDefinition)
        {
            // The script sees the symbol definition as the Arcade profile variable $feature, and
            // the result is the evaluator's string output.
            var profileVariables = new Dictionary<String, Object>
            {
                { "$feature", symbolDefinition.ToFeature() }
            };
            return await Evaluator.EvaluateAsync(profileVariables).ConfigureAwait(false);

        }
        public static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // A file shorter than four bytes leaves the remaining bytes at zero, so it falls
                // through to the code-page fallback.
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            // UTF-32LE is tested before UTF-16LE because both begin with FF FE; in the reverse
            // order every UTF-32LE file would be read as UTF-16LE.
            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32; //UTF-32LE
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE

            try
            {
                // Files without a recognised BOM are read as Windows-1252.
                return Encoding.GetEncoding(1252);
            }
            catch (NotSupportedException nse)
            {
                // On .NET Core code page 1252 needs the code-pages provider; it is registered once
                // on this error and the lookup retried. Any other NotSupportedException falls back
                // to ASCII.
                if (nse.Message.Contains("1252"))
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    return Encoding.GetEncoding(1252);
                }

                return Encoding.ASCII;
            }
        }

        public List<StyleXSymbolItem> EvaluateSymbolItems(string symbol)
        {


            // Example: "a;;b;c" gives the parts a, b, c; the empty entry is dropped.
            var symbolParts = symbol.Split(';', StringSplitOptions.RemoveEmptyEntries);

            using var conn = new SQLiteConnection(DbPath, true);
            // One named parameter per part, @key0, @key1, …, so the keys are bound as values and
            // never spliced into the SQL text.
            var parameterNames = string.Join(",", symbolParts.Select((_, i) => $"@key{i}"));
            var query = $"SELECT * FROM ITEMS WHERE key IN ({parameterNames})";
            var cmd   = conn.CreateCommand(query);

            for (int i = 0; i < symbolParts.Length; i++)
            {
                cmd.Bind($"@key{i}", symbolParts[i]);
            }
            // Rows come back in database order. They are sorted by each key's first position in
            // the split string, then reversed, so "a;b;c" returns the items for c, b, a. A part
            // with no matching row is simply absent, and a duplicated part yields one row.
            var items = cmd.ExecuteQuery<StyleXSymbolItem>();


            // Ordne anhand der originalen Abfolge an und invertiere die Reihenfolge
            return items.OrderBy(n=> Array.IndexOf(symbolParts, n.Key)).Reverse().ToList();

        }

        public List<Dictionary<string, string>> GetRecommendedValueCombinations()
        {
            var output = new List<Dictionary<string, string>>();
            if (RecommendedValueCombinations == null) return
                output;
            // ToImmutableDictionary throws ArgumentException if two header fields share a FieldId.
            var feldgruppenDic = HeaderDefinition?.Fields.ToImmutableDictionary(n => n.FieldId, n=> n.Name);

            foreach (var symbolGroupValueDefinition in RecommendedValueCombinations)
            {
                var combination = new Dictionary<string, string>();
                
                foreach (var gruppenwert in symbolGroupValueDefinition.Values)
                {
                    // Without a header definition every combination stays empty, but one
                    // dictionary is still added per value definition.
                    if(feldgruppenDic == null) continue;
                    // Values whose FieldId has no header field are dropped. Two FieldIds with the
                    // same field name would make Add throw.
                    if (feldgruppenDic.TryGetValue(gruppenwert.FieldId, out var fieldName))
                    {
                        // Add the field name and value to the dictionary
                        combination.Add(fieldName, gruppenwert.Value);
                    }
                }
                output.Add(combination);
            }

            return output;

        }
    }
}
