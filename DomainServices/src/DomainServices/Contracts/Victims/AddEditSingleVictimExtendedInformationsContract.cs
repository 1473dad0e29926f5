/*
 * Groups favourite-for-role entries and victim, marker and triage history entity lists under one
 * victim id, as a single input object.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Victims;

public class AddEditSingleVictimExtendedInformationsContract
{
    public IList<VictimFavouriteForRole> FavouriteForRoles { get; set; }

    public IList<VictimHistory> VictimHistory { get; set; }

    public Guid VictimId { get; set; }

    public IList<VictimMarkerHistory> VictimMarkerHistory { get; set; }

    public IList<VictimTriageHistory> VictimTriageHistory { get; set; }
}
