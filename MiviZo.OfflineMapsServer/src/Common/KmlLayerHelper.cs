/*
 * Loads a KML file from wwwroot/data under the current working directory and walks its documents
 * and folders recursively. Each placemark that has geometry becomes a GeoJSON-style feature,
 * sorted into point, line or polygon lists. ParseAsync then serializes an indented object whose
 * points, polyLines and polygons keys each hold a FeatureCollection and appear only when that list
 * is non-empty. The lists are instance state and are never cleared, so a second ParseAsync on the
 * same instance adds every feature again. Any failure, including a missing file, is printed to the
 * console and yields null.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Ogc;
using Newtonsoft.Json;

namespace MiviZo.OfflineMapsServer.Common
{
    public class KmlLayerHelper
    {
        /// <summary>
        /// File name relative to wwwroot/data; ParseAsync combines the two.
        /// </summary>
        private string FileName { get; set; }
        /// <summary>
        /// Feature accumulators typed as dynamic because they hold anonymous objects that are
        /// serialized later.
        /// </summary>
        private List<dynamic> _Points { get; set; } = new List<dynamic>();
        private List<dynamic> _PolyLines { get; set; } = new List<dynamic>();
        private List<dynamic> _Polygons { get; set; } = new List<dynamic>();

        public KmlLayerHelper(string file)
        {
            FileName = file;
        }

        /// <summary>
        /// Reads the geometry's ArcGIS JSON into a dynamic object, then branches on graphic type;
        /// graphic types other than the four handled add nothing. A point becomes [x, y], with its
        /// GeoJSON type taken from the enum name "Point".
        /// </summary>
        private void handleKmlPlacemark(KmlPlacemark placemark)
        {
            string paramJson = placemark.Geometry.ToJson();
            dynamic dynamicObj = JsonConvert.DeserializeObject<dynamic>(paramJson);
            if (placemark.GraphicType == KmlGraphicType.Point)
            {
                var feature = new
                {
                    type = "Feature",
                    properties = new { placemark.Name },
                    geometry = new { type = placemark.GraphicType.ToString(), coordinates = new double[] { (double)dynamicObj["x"], (double)dynamicObj["y"] } }
                };
                _Points.Add(feature);

            }
            else if (placemark.GraphicType == KmlGraphicType.ExtrudedPolyline)
            {

                // All parts are flattened into one coordinate list of [x, y, z]; for example, two
                // parts of 2 and 3 points give a single 5-point LineString.
                Polyline line = placemark.Geometry as Polyline;
                List<List<double>> paths = new List<List<double>>();
                foreach (ReadOnlyPart part in line.Parts)
                {
                    foreach (MapPoint point in part.Points)
                    {
                        paths.Add(new List<double> { point.X, point.Y, point.Z });
                    }

                }
                var feature = new
                {
                    type = "Feature",
                    properties = new { placemark.Name },
                    geometry = new { type = "LineString", coordinates = paths }
                };
                _PolyLines.Add(feature);
            }
            else if (placemark.GraphicType == KmlGraphicType.Polyline)
            {

                // Only the first entry of the JSON "paths" array is used, so a multi-path polyline
                // keeps just its first path.
                var feature = new
                {
                    type = "Feature",
                    properties = new { placemark.Name },
                    geometry = new { type = "LineString", coordinates = dynamicObj["paths"][0] }
                };


                _PolyLines.Add(feature);

            }
            else if (placemark.GraphicType == KmlGraphicType.Polygon)
            {


                // The rings array is passed through unchanged, and the type comes from the enum
                // name "Polygon".
                var feature = new
                {
                    type = "Feature",
                    properties = new { placemark.Name },
                    geometry = new { type = placemark.GraphicType.ToString(), coordinates = dynamicObj["rings"] }
                };

                _Polygons.Add(feature);
            }
        }

        /// <summary>
        /// Placemarks with geometry are handled and end the call. A placemark without geometry is
        /// neither a document nor a folder, so it contributes nothing.
        /// </summary>
        private void ExtractFeatures(KmlNode node)
        {
            //### process KML placemark found
            KmlPlacemark placemark = node as KmlPlacemark;
            if (placemark != null)
            {
                IDictionary<string, object> attributes = placemark.Attributes;
                if (placemark.Geometry != null)
                {
                    handleKmlPlacemark(placemark);
                    return;
                }


            }
            //### process KML Document found
            KmlDocument document = node as KmlDocument;
            if (document != null)
            {
                // Documents and folders recurse into their children, so placemarks nested at any
                // depth are reached.
                foreach (KmlNode childNode in document.ChildNodes)
                    ExtractFeatures(childNode);

                return;
            }
            //### process KML Folder found
            KmlFolder folder = node as KmlFolder;
            if (folder != null)
            {
                foreach (KmlNode childNode in folder.ChildNodes)
                    ExtractFeatures(childNode);
            }

        }

        public async Task<string> ParseAsync()
        {
            try
            {
                // Resolved against the process's current directory, so the result depends on where
                // the server was started.
                string filePath = Path.Combine(Directory.GetCurrentDirectory(), "wwwroot/data", FileName);
                if (!File.Exists(filePath))
                    throw new FileNotFoundException();

                KmlDataset kmlDataset = new KmlDataset(new Uri(filePath));

                // Loading must finish before RootNodes can be walked.
                await kmlDataset.LoadAsync();
                foreach (KmlNode node in kmlDataset.RootNodes)
                {
                    ExtractFeatures(node);
                }


                // An ExpandoObject lets absent categories be left out entirely; with no features
                // at all the result is "{}".
                dynamic geoJSONLayers = new ExpandoObject();


                if (_Points.Count > 0) geoJSONLayers.points = new
                {
                    type = "FeatureCollection",
                    features = _Points
                };
                if (_PolyLines.Count > 0) geoJSONLayers.polyLines = new
                {
                    type = "FeatureCollection",
                    features = _PolyLines
                };
                if (_Polygons.Count > 0) geoJSONLayers.polygons = new
                {
                    type = "FeatureCollection",
                    features = _Polygons
                };

                return JsonConvert.SerializeObject(geoJSONLayers, Formatting.Indented);
            }
            catch (Exception ex)
            {
                // Callers must treat null as failure; the exception itself only reaches the
                // console.
                Console.WriteLine(ex);
                return null;
            }

        }

    }
}
