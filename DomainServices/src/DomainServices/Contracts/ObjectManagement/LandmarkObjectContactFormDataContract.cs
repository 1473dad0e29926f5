/*
 * Pairs one contact's form input with the list of contact titles the form can offer.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactFormDataContract
    {
        public LandmarkObjectContactFormContract Data { get; set; } = default!;
        public List<EnumContract<LandmarkObjectContactTitleEnum>> ContactTitles { get; set; } = default!;
    }
}
