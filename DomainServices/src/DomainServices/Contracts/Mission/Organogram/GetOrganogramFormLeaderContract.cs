/*
 * Leader option for the organogram form, carrying only its text.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormLeaderContract
    {
        public string Text { get; set; }
    }
}
