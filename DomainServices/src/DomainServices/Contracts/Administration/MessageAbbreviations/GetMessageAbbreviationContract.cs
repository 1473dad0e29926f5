/*
 * Read-only view of an abbreviation description. The constructor copies id, name, description and
 * abbreviation straight from the entity, so passing a null entity throws.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.MessageAbbreviations
{
    public class GetMessageAbbreviationContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }

        public GetMessageAbbreviationContract(AbbreviationDescription abbreviationDescription)
        {
            Id = abbreviationDescription.Id;
            Name = abbreviationDescription.Name;
            Description = abbreviationDescription.Description;
            Abbreviation = abbreviationDescription.Abbreviation;
        }
    }
}
