/*
 * Builds the manager view of a landmark object. It takes the base contract and adds the symbol's
 * image and id, plus a comma-separated list of the departments the object is shared with.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Localization;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Contracts.ObjectManagement;

public class ManagerLandmarkObjectContract: LandmarkObjectContract
{
    public byte[] SymbolImage { get; set; }
    public Guid? SymbolId { get; set; }
    public string SharedToDepartments { get; set; }

    public ManagerLandmarkObjectContract(LandmarkObject landmarkObject, LandmarkObjectSettings settings, ILocalizationProvider localizationProvider) : base(landmarkObject, settings, localizationProvider)
    {
        // Null when the object has no symbol.
        SymbolImage = landmarkObject.Symbol?.Image;
        SymbolId = landmarkObject.SymbolId;
        // Adds one entry per share, in share order. A share without a department station adds an
        // empty entry, so the result can look like "AB, , CD". No shares gives an empty string.
        SharedToDepartments = string.Join(", ", landmarkObject.LandmarkObjectShares.Select(c => c.DepartmentStation?.Abbreviation ?? string.Empty)
            .ToList());
    }
}
