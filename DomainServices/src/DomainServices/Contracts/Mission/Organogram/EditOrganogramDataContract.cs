/*
 * Carries a single area description text for editing organogram data.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class EditOrganogramDataContract
    {
        public string AreaDescription { get; set; }
    }
}
