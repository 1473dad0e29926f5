/*
 * One contact row of a communication plan report, with every value held as display text except
 * Order, which is the only numeric field.
 */
namespace DomainServices.Dto.Reports
{
    public class CommunicationPlanContactDto
    {
        public string Role { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string CallSign { get; set; }
        public string RadioGroups { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public int Order { get; set; }
        public string Leader { get; set; }
    }
}
