/*
 * Produces an organogram diagram as a string from a search contract.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Mission.Organogram;

namespace Services.Diagrams
{
    public interface IDiagramService
    {
        Task<string> GetOrganogramDiagram(GetOrganogramSearchContract contract);
    }
}
