/*
 * Extends the tree result with the command area and the dispatch area as separate standard items.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramStandardTreeContract : GetOrganogramTreeContract
    {
        public OrganogramStandardItemContract CommandArea { get; set; }

        public OrganogramStandardItemContract DispatchArea { get; set; }
    }
}
