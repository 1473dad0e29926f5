/*
 * Turns style dictionary files into symbol JSON. TryReplaceStyleFiles unpacks an uploaded zip in a
 * staging folder under the application base directory, moving its .stylx files into StylexDateien
 * and its .css files into Gruppenwerte. FromInterpreters then loads one StyleXInterpreter per
 * .stylx file in StylexDateien, keyed by symbol type, so new files only take effect once a new
 * builder is created. Every evaluation method looks up the interpreter for the definition's symbol
 * type and throws if none was loaded; the preview method merges the symbol layers of each
 * evaluated item into one point symbol reference.
 */
using MiviZo.SymbolBuilder.Common.Attributes;
using MiviZo.SymbolBuilder.Common.Exceptions;
using MiviZo.SymbolBuilder.Entities;
using MiviZo.SymbolBuilder.Models;
using MiviZo.SymbolBuilder.Services;
using Microsoft.AspNetCore.Http;
using System.Collections.Immutable;
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MiviZo.SymbolBuilder
{
    internal class CxSymbolBuilder : ISymbolBuilder
    {
        /// <summary>
        /// One interpreter per symbol type; because FromInterpreters uses Add, two files that
        /// resolve to the same SymbolType make the load throw instead of one replacing the other.
        /// </summary>
        private readonly Dictionary<ESymbolType, StyleXInterpreter> interpreters = [];

        /// <summary>
        /// Private so instances are only built through FromInterpreters, which fills the
        /// dictionary.
        /// </summary>
        private CxSymbolBuilder() { }

        public static async Task<bool> TryReplaceStyleFiles(IFormFile file)
        {
            // The suffix check is case-sensitive, so a name ending in ".ZIP" returns false before
            // anything touches the disk.
            if (!file.FileName.EndsWith(".zip")) return false;
            // Staging folder; the finally block removes it on success and on failure, so nothing
            // from an upload survives the call.
            var di = new DirectoryInfo(Path.Combine(ProjectWoerterbuecherPath, "SymbolBuilderWoerterbuecher","NewStyleFiles"));

            try
            {
                if (!di.Exists)
                {
                    di.Create();
                }

                var filePath = Path.Combine(di.FullName, "woerterbuecher.zip");

                await using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    await file.CopyToAsync(fileStream);
                    // Closing flushes and releases the archive so ExtractToDirectory reads the
                    // complete file.
                    fileStream.Close();

                    var zipPath = Path.Combine(di.FullName, "extracted");
                    if (Directory.Exists(zipPath)) //szenario:  vorher war in dem ordner eine zip datei
                    {
                        // ExtractToDirectory throws if a target file already exists, so leftovers
                        // from an earlier extraction are removed first.
                        Directory.Delete(zipPath, true);
                    }

                    ZipFile.ExtractToDirectory(filePath, zipPath);
                    var extractedDi = new DirectoryInfo(zipPath);
                    // AllDirectories flattens nested folders by file name: if two entries share a
                    // name, the later move replaces the earlier one.
                    var files = extractedDi.GetFiles("*.stylx", SearchOption.AllDirectories);
                    foreach (var f in files)
                    {
                        var targetPath = Path.Combine(ProjectWoerterbuecherPath, "SymbolBuilderWoerterbuecher", "StylexDateien", f.Name);
                        // File.Move without overwrite throws on an existing target, hence the
                        // delete; the target folder itself must already exist.
                        if (File.Exists(targetPath))
                        {
                            File.Delete(targetPath);
                        }

                        File.Move(f.FullName, targetPath);
                    }

                    var cssFiles = extractedDi.GetFiles("*.css", SearchOption.AllDirectories);
                    foreach (var f in cssFiles)
                    {
                        var targetPath = Path.Combine(ProjectWoerterbuecherPath, "SymbolBuilderWoerterbuecher", "Gruppenwerte", f.Name);
                        if (File.Exists(targetPath))
                        {
                            File.Delete(targetPath);
                        }

                        File.Move(f.FullName, targetPath);
                    }

                    // True means every matched file was moved; any exception propagates after the
                    // staging folder is cleaned up.
                    return true;
                }
            }
            finally
            {
                // loesche alle dateien
                try
                {
                    // A failed cleanup is swallowed so it cannot mask the result or the original
                    // exception.
                    di.Delete(true);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Files are loaded one after another; a missing StylexDateien folder makes GetFiles throw,
        /// and an empty one yields a builder that throws on every lookup.
        /// </summary>
        public static async Task<CxSymbolBuilder> FromInterpreters()
        {
            var di = new DirectoryInfo(Path.Combine(ProjectWoerterbuecherPath, "SymbolBuilderWoerterbuecher", "StylexDateien"));
            var cxSymbolBuilder = new CxSymbolBuilder();
            var files = di.GetFiles("*.stylx").ToList();
            foreach (var file in files)
            {
                var interpreter = await StyleXInterpreter.FromStyleFile(file.FullName).ConfigureAwait(false);
                cxSymbolBuilder.interpreters.Add(interpreter.SymbolType, interpreter);
            }

            return cxSymbolBuilder;
        }

        #region Extensions
        public async Task<string> EvaluateSymbol(SymbolDefinition symbolDefinition)
        {
            var interpreter = GetInterpreter(symbolDefinition);
            // The header check runs only when the interpreter has a header definition; otherwise
            // the definition goes straight to evaluation.
            if (interpreter == null) throw SymbolInterpreterNotLoaded.NoInterpreter(symbolDefinition.SymbolType);

            var headerDefinition = interpreter.HeaderDefinition;
            headerDefinition?.Validate(symbolDefinition);

            return await interpreter.EvaluateAsync(symbolDefinition).ConfigureAwait(false);
        }

        private StyleXInterpreter? GetInterpreter(SymbolDefinition symbolDefinition)
        {
            return interpreters.GetValueOrDefault(symbolDefinition.SymbolType);
        }

        public (SymbolGroupHeaderDefinition?, List<Dictionary<string, string>>) GetSymbolDefinitionForm(ESymbolType symbolType)
        {
            // A throwaway definition carrying only the symbol type reuses the same lookup as the
            // evaluation methods.
            var h = GetInterpreter(new SymbolDefinition() { SymbolType = symbolType }) ?? throw SymbolInterpreterNotLoaded.NoInterpreter(symbolType);

            var r = h.GetRecommendedValueCombinations();

            return (h.HeaderDefinition, r);
        }

        public async Task<string> EvaluateSymbolPreview(SymbolDefinition definition, string featureKey)
        {
            var interpreter = GetInterpreter(definition) ?? throw SymbolInterpreterNotLoaded.NoInterpreter(definition.SymbolType);

            // The synchronous item evaluation runs on a thread-pool task so the caller can await
            // it.
            var symbolItems = await Task.Factory.StartNew(() => interpreter.EvaluateSymbolItems(featureKey));

            var sb = new System.Text.StringBuilder();
            // Opening half of the wrapper; each item's layers are spliced into this array and the
            // end constant closes it.
            const string head = """
    {
        "data": {
            "type": "CIMSymbolReference",
            "symbol": {
                "type": "CIMPointSymbol",
                "symbolLayers": [
""";
            sb.AppendLine(head);
            var wroteLayer = false;
            for (int i = 0; i < symbolItems.Count; i++)
            {
                var item = symbolItems[i];
                // NUL characters are trimmed from both ends before parsing; content that is still
                // not valid JSON makes Parse throw.
                var json = item.Content.Trim('\0');
                var root = JsonNode.Parse(json);
                var symbolLayers = root?["symbolLayers"]?.AsArray();
                // Only items whose key starts with "TXT" get text substitution; a null text from
                // the definition becomes an empty string.
                if (item.Key.StartsWith("TXT") && symbolLayers != null)
                {
                    string newTextString = definition.GetTextString(item.Key) ?? "";
                    foreach (var layer in symbolLayers)
                    {
                        var markerGraphics = layer?["markerGraphics"]?.AsArray();
                        if (markerGraphics == null)
                        {
                            continue;
                        }
                        foreach (var markerGraphic in markerGraphics)
                        {
                            // Text is written only into marker graphics that already carry a
                            // textString.
                            if (markerGraphic?["textString"] != null)
                            {
                                markerGraphic["textString"] = newTextString;
                            }
                            var symbol = markerGraphic?["symbol"];
                            if (symbol == null)
                            {
                                continue;
                            }
                            var type = symbol["type"]?.ToString(); // e.g. CIMTextSymbol
                            if (type != "CIMTextSymbol")
                            {
                                continue;
                            }
                            symbol["fontFamilyName"] = "Noto Sans";
                            symbol["fontStyleName"] = "Regular";

                            // Example: key "TXTOben" gives 70, any other TXT key gives 45.
                            int newHeight = item.Key is "TXTMitte" or "TXTOben" or "TXTUnten" ? 70 : 45;

                            var height = symbol["height"]?.ToString();
                            // The height is only raised: 30 under "TXTOben" becomes "70", 80
                            // stays. Values that do not parse as an integer, such as 12.5, are
                            // left unchanged.
                            if (height != null && int.TryParse(height, out var heightInt))
                            {
                                if (heightInt < newHeight)
                                {
                                    symbol["height"] = newHeight.ToString();
                                }
                            }

                        }
                    }
                }

                // Items without layers contribute nothing and, through the comma rule below, leave
                // the array well formed.
                if (symbolLayers is null || symbolLayers.Count == 0)
                {
                    continue;
                }
                var symbolLayersJson = symbolLayers.ToJsonString();
                // The brackets are stripped so the item's layers become elements of the head's
                // array rather than a nested array.
                if (symbolLayersJson.StartsWith("[") && symbolLayersJson.EndsWith("]"))
                {
                    symbolLayersJson = symbolLayersJson.Substring(1, symbolLayersJson.Length - 2).Trim();
                }
                // The separating comma is written before every non-empty item after the first, so
                // skipped items leave no stray comma.
                if (wroteLayer)
                {
                    sb.Append(',');
                }
                sb.AppendLine(symbolLayersJson);
                wroteLayer = true;
            }

            const string end = """
            ]
        }
    }
}
""";
            sb.AppendLine(end);
            return sb.ToString();
        }

        /// <summary>
        /// All style paths resolve against the application's base directory, so the folders must
        /// sit beside the running binaries.
        /// </summary>
        private static string ProjectWoerterbuecherPath = AppDomain.CurrentDomain.BaseDirectory;
        #endregion
    }
}
