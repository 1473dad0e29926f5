/*
 * Internal victim reports: sending the general and transport reports from one contract type, and
 * fetching a single victim's report data.
 */
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

internal interface IVictimsReportSubservice
{
    Task SendVictimsReport(SendVictimsReportContract contract);
    Task SendVictimsTransportReport(SendVictimsReportContract contract);
    Task<SingleVictimReportDataContract> GetVictimsReportData(Guid victimId);
}
