/*
 * Radio channel option for the organogram form, carrying only its text.
 */
namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormRadioChannelContract
    {
        public string Text { get; set; }
    }
}
