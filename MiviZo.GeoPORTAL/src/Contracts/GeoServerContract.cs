/*
 * Data shapes passed between the GeoServer controllers and the services they call. They cover
 * layers, stores, styles, tile layers, users and roles, the request and result of a setup run, and
 * a generic success or failure result. The classes hold no logic beyond default values, two
 * constructors and two factory methods on OperationResultContract. The list properties of the
 * setup-result and store contracts start empty, while those of GeoServerTileLayerContract and
 * GridSetInfo stay null until set. The IFormFile properties are bound from multipart form data by
 * the upload endpoints.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
namespace MiviZo.GeoPORTAL.Contracts;


public class GeoServerLayerContract
{
    public string Name { get; set; }
    public string Title { get; set; }
    public string Workspace { get; set; }
    public string FullName { get; set; }
    public string Type { get; set; }
    public string DefaultStyle { get; set; }
    public string BoundingBox { get; set; }
    public string Abstract { get; set; }
    public bool CanWMS { get; set; }
    public bool CanWFS { get; set; }
    /// <summary>
    /// IsBasemap and IsSystemDefault default to false, so a layer is flagged only when whoever
    /// builds the contract sets them explicitly.
    /// </summary>
    public bool IsBasemap { get; set; } = false;
    public bool IsSystemDefault { get; set; } = false;
}

public class GeoServerManageLayerContract
{
    public string Name { get; set; } 
    public string Workspace { get; set; }
    /// <summary>
    /// File stays null unless the request carried an upload; PublishGeoPackage and PublishShapefile
    /// copy it unchanged into a GeoServerStoreContract.
    /// </summary>
    public IFormFile File { get; set; } = null;
}

public class GeoServerRoleContract
{
    public string Name { get; set; }
}

public class GeoServerSetupRequestContract
{
    public string ServerUrl { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string DefaultWorkspace { get; set; }
    public string DefaultBasemap { get; set; }
    public string DefaultDataStore { get; set; }
    /// <summary>
    /// Falls back to the EPSG:3857 grid set when the request leaves this property unset.
    /// </summary>
    public string DefaultGridset { get; set; } = "EPSG:3857";
}

public class GeoServerSetupResultContract
{
    public string Workspace { get; set; }
    public string BasemapName { get; set; }
    public string DataStore { get; set; }
    public string GridSet { get; set; }
    /// <summary>
    /// Both lists start empty, so a result with nothing added serializes as empty arrays rather
    /// than null.
    /// </summary>
    public List<string> CreatedLayers { get; set; } = new();
    public List<string> Styles { get; set; } = new();
}


public class GeoServerStoreContract
{
    public string Name { get; set; }

    public string Workspace { get; set; }

    public string Type { get; set; }

    public DateTime? CreatedDate { get; set; }

    /// <summary>
    /// File, Url, UserName and Password all default to null, and nothing in this class checks which
    /// of them a given Type requires.
    /// </summary>
    public IFormFile File { get; set; } = null;

    public string Url { get; set; } = null;

    public bool IsSystemDefault { get; set; } = false;

    public string UserName { get; set; } = null;

    public string Password { get; set; } = null;

    /// <summary>
    /// Layers holds plain names while CreatedLayers holds full layer descriptions; both start as
    /// empty lists.
    /// </summary>
    public List<string> Layers { get; set; } = new List<string>();

    public List<GeoServerLayerContract> CreatedLayers { get; set; } = [];
}

public class GeoserverStoreDeleteContract
{
    public string Name { get; set; }

    public string Type { get; set; }
}

public class GeoServerStyleContract
{
    public string Name { get; set; }
    public string Workspace { get; set; }
    public bool IsSystemDefault { get; set; } = false;
}

public class GeoServerTileLayerContract
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }

    public List<string> ImageFormats { get; set; }

    public List<string> GridSubsetNames { get; set; }

    public List<GridSetInfo> GridSubsets { get; set; }
    /// <summary>
    /// Getter-only with an initializer and no constructor that assigns it, so every instance
    /// reports true regardless of input.
    /// </summary>
    public bool IsGeoPortalLayer { get; } = true;
    public bool IsSystemDefault { get; set; } = false;
}

public class GeoServerUserContract
{
    public string UserName { get; set; }
    public bool Enabled { get; set; }
    public string Password { get; set; }
}

public class GridSetInfo
{
    public string GridSetName { get; set; }
    public List<double> Extent { get; set; }

    public int Wkid { get; set; }
}

public class OperationResultContract
{
    public bool Success { get; set; }
    public string Message { get; set; }

    /// <summary>
    /// The parameterless constructor marks the result successful and leaves Message null, whereas
    /// the two-argument constructor defaults the message to an empty string.
    /// </summary>
    public OperationResultContract()
    {
        Success = true;
    }

    public OperationResultContract(bool success, string message = "")
    {
        Success = success;
        Message = message;
    }

    /// <summary>
    /// ResSuccess and ResFail are shorthands for the two-argument constructor, with Success fixed
    /// to true or false.
    /// </summary>
    public static OperationResultContract ResSuccess(string message = "") => new OperationResultContract(true, message);
    public static OperationResultContract ResFail(string message = "") => new OperationResultContract(false, message);
}

public class PostgresConfigParams
{
    /// <summary>
    /// Each connection field carries a default, so an instance with nothing bound still holds a
    /// complete set of connection values.
    /// </summary>
    public string Host { get; set; } = "localhost";
    public string Port { get; set; } = "2626";
    public string Database { get; set; } = "osm";
    public string User { get; set; } = "postgres";
    public string Password { get; set; } = "<password>";
    public string Schema { get; set; } = "osm";
}
