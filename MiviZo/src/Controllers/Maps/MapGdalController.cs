/*
 * Converts map drawing elements posted as JSON into a GIS file format chosen by the caller and
 * returns them as one zip. Export walks the top-level properties, whose names are numeric tool
 * types. EsriJsonEnvelop wraps line and arrow elements into an Esri JSON feature set, and
 * ConvertEsriJsonTo copies that set's first layer into a new temporary output. Each output is
 * gathered in a per-request temp folder, which is zipped, deleted and streamed back; any exception
 * yields a 400 response.
 */
using CommandX.Utils;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using OSGeo.GDAL;
using OSGeo.OGR;
using System.IO.Compression;
using MiviZo.Attributes.Authorization;

namespace MiviZo.Controllers.Maps
{
    [Authorize]
    [ApiController]
    [Route("api/map-gdal")]
    [HasLicenseFeature("TacticalMap")]
    public class MapGdalController : Controller
    {
        private const string DRIVER_Shapefile = "ESRI Shapefile";
        private const string DRIVER_GeoJson = "GeoJSON";
        private const string DRIVER_EsriJson = "ESRIJSON";

        private Common.Logging.ILogger logger { get; set; }

        public MapGdalController(Common.Logging.ILogger logger)
        {
            this.logger = logger;
        }

        [HttpPost("export")]
        public async Task<IActionResult> Export([FromQuery] string format, [FromBody] JObject elements)
        {
            try
            {
                // A fresh GUID folder per request keeps the outputs of concurrent exports apart.
                string tmpFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                if (!Directory.Exists(tmpFilePath))
                    Directory.CreateDirectory(tmpFilePath);

                int count = 0;
                var maps = elements.Root.Children<JProperty>();
                foreach (var mapType in maps)
                {
                    count++;
                    string json = mapType.First?.ToString() ?? "";
                    // The property name must be numeric: a name like "3" casts to enum value 3,
                    // while a non-numeric name throws and the whole export returns BadRequest.
                    Common.Enums.EntityEnums.MapToolEnum type = (Common.Enums.EntityEnums.MapToolEnum)Convert.ToInt32(mapType.Name);
                    switch (type)
                    {
                        case Common.Enums.EntityEnums.MapToolEnum.Line:
                        case Common.Enums.EntityEnums.MapToolEnum.Arrow:
                            json = EsriJsonEnvelop("esriGeometryPolyline", json);
                            break;
                        default:
                            logger.Info($"Export Map type '{type}' not supported");
                            // Skipped types are still included in count, which was incremented
                            // before the switch.
                            continue;
                    }

                    string layerName = $"Layer_{type:G}";
                    // format is used directly as the OGR driver name, for example "GeoJSON" or
                    // "ESRI Shapefile"; a null result means the conversion threw.
                    string res = ConvertEsriJsonTo(layerName, json, format)!;
                    if (string.IsNullOrEmpty(res))
                    {
                        logger.Info($"Failed to convert map element '{type}' to '{format}'");
                        continue;
                    }

                    // Some drivers, such as the shapefile one, write a folder of files for an
                    // extension-less path. Folder outputs are therefore zipped per layer, while
                    // single-file outputs are just moved.
                    bool isDir = System.IO.File.GetAttributes(res).HasFlag(FileAttributes.Directory);
                    string zipFileElement = Path.Combine(tmpFilePath, $"{layerName}.zip");
                    if (isDir)
                    {
                        ZipFile.CreateFromDirectory(res, zipFileElement);
                        if (Directory.Exists(res))
                            Directory.Delete(res, true);
                    }
                    else
                    {
                        // The extension comes from the lowered format, so "GeoJSON" for a line
                        // layer gives Layer_Line.geojson.
                        System.IO.File.Move(res, Path.Combine(tmpFilePath, layerName + "." + format.ToLower()));
                    }
                }

                // The final archive sits beside the temp folder, not inside it, so zipping the
                // folder never picks up the archive itself.
                string zipFile = tmpFilePath + ".zip";
                ZipFile.CreateFromDirectory(tmpFilePath, zipFile);
                Directory.Delete(tmpFilePath, true);

                logger.Info($"Exported {count} map elements successfully, file: {zipFile}");
                var filestream = System.IO.File.OpenRead(zipFile);
                
                return File(filestream, "application/zip");
            }
            catch (Exception ex)
            {
                logger.ErrorWithId(ex, "Failed to export map elements");
                return BadRequest("Failed to export map elements");
            }
        }

        private string EsriJsonEnvelop(string type, string json)
        {
            // A single feature object is wrapped in brackets so that features is always a JSON
            // array.
            if (!json.StartsWith("["))
                json = $"[{json}]";

            // The feature set declares Web Mercator (wkid 102100, EPSG 3857) and no attribute
            // fields, so feature geometries are interpreted as Web Mercator coordinates.
            string esriJson = $"{{ \r\n" +
                "   \"objectIdFieldName\": \"id\",\r\n" +
                "   \"globalIdFieldName\": \"id\",\r\n" +
                $"   \"geometryType\": \"{type}\",\r\n" +
                "   \"spatialReference\": {\r\n" +
                "     \"wkid\": 102100,\r\n" +
                "     \"latestWkid\": 3857\r\n" +
                "   },\r\n" +
                "   \"fields\": [ ],\r\n" +
                $"   \"features\": {json}\r\n" +
                "}";

            return esriJson;
        }

        /// <summary>
        /// Returns the path of the written output, or null if any step throws, including when the
        /// driver rejects the JSON.
        /// </summary>
        private string? ConvertEsriJsonTo(string layerName, string json, string toFormat)
        {
            string tmpFileShape = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                GdalConfiguration.ConfigureGdal();
                GdalConfiguration.ConfigureOgr();

                Gdal.AllRegister();
                Ogr.RegisterAll();

                Driver shapeDriver = Ogr.GetDriverByName(DRIVER_EsriJson);
                // The Esri JSON driver accepts the JSON text itself as the data source name; 0
                // opens it read-only.
                DataSource shapeDataSource = shapeDriver.Open(json, 0) ?? throw new Exception("could not load input data");
                Layer shapeLayer = shapeDataSource.GetLayerByIndex(0);

                ConvertEsriJsonByCopyingLayer(layerName, toFormat, tmpFileShape, shapeLayer);
                return tmpFileShape;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The nested using blocks exist for their disposal: closing the destination data source
        /// writes the copied layer out to tmpFileShape, so the body has nothing else to do.
        /// </summary>
        private static void ConvertEsriJsonByCopyingLayer(string layerName, string toFormat, string tmpFileShape, Layer shapeLayer)
        {
            using (Driver drvMem = Ogr.GetDriverByName(toFormat))
            {
                using (DataSource dstDataset = drvMem.CreateDataSource(tmpFileShape, null))
                {
                    using (Layer memLayer = dstDataset.CopyLayer(shapeLayer, layerName, []))
                    {
                        return;
                    }
                }
            }
        }
    }
}
