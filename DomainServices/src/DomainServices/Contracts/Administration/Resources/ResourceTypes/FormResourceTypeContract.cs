using DomainServices.Contracts.Common;

/// <summary>
/// Kontrakt za prikaz podataka na formi za Editovanje/Dodavanje novog tipa jedinice/resursa
/// </summary>
namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    /// <summary>
    /// Options and current values for the resource type edit form.
    /// </summary>
    public class FormResourceTypeContract
    {
        public List<ServiceTypeContract> ServiceTypes { get; set; }
        public List<SymbolContract> Symbols { get; set; }
        public GetResourceTypeContract ResourceType { get; set; }
    }
}
