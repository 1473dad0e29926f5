/*
 * Holds the form input for several contacts together with one contact title list shared by all of
 * them.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectContactsFormDataContract
    {
        public List<LandmarkObjectContactFormContract> Contacts { get; set; } = default!;
        public List<EnumContract<LandmarkObjectContactTitleEnum>> ContactTitles { get; set; } = default!;
    }
}
