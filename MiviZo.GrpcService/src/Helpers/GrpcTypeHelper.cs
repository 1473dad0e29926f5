/*
 * Builds gRPC coordinate and timestamp values from nullable inputs. Null coordinates become 0.0,
 * and a null date becomes an empty Timestamp, which is the Unix epoch.
 */
using MiviZo.GrpcService.Services;
using Common.Logging;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using System.IdentityModel.Tokens.Jwt;

namespace MiviZo.GrpcService.Helpers;

public class GrpcTypeHelper
{
    public static GrpcCoordinate ConvertCoordinate(double? mapLatitude, double? mapLongitude)
    {
        return new GrpcCoordinate
        {
            MapLatitude = mapLatitude ?? 0.0,
            MapLongitude = mapLongitude ?? 0.0,
        };
    }

    public static Timestamp ConvertDateTime(DateTime? dateTime)
    {
        if (dateTime.HasValue)
        {
            // Rebuilding the value from its ticks marks it as UTC without converting it, which
            // Timestamp.FromDateTime requires.
            DateTime time = new(dateTime.Value.Ticks, DateTimeKind.Utc);
            return Timestamp.FromDateTime(time);
        }

        return new Timestamp();
    }
}
