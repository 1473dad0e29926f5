/*
 * Fetches one PNG tile, addressed by zoom level, column and row, from an external server.
 */
using MiviZo.OfflineMapsServer.Contracts.Responses;

namespace MiviZo.OfflineMapsServer.Interfaces.Services.ExternalServerServices;

public interface IOpenFireMapService
{
    Task<ExternalServerResponseContract> GetTilePng(int level, int col, int row);
}
