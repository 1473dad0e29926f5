using BraneMex.CXMobile.Services.CXDatabase;
using BraneMex.CXMobile.Services.DeviceSync.Models;

namespace BraneMex.CXMobile.Services.DeviceSync.Services;

/// <summary>
/// Interface for processing incoming sync data
/// </summary>
public interface ISyncDataProcessor
{
    /// <summary>
    /// Writes through the database context supplied by the caller rather than one of its own.
    /// </summary>
    Task<bool> ProcessData(Data data, CxCoreDbContext dbContext);
    /// <summary>
    /// Determines if this processor can handle the given data
    /// </summary>
    bool CanProcessData(Data data);
    bool IsCxApiRequest { get; }
}
