/*
 * Normalizes a victim input contract in place. It clears Resource and Staff when no contamination
 * type is set, derives the age fields from the date of birth, and fills in a missing gender from
 * the combined gender-and-age value.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Interfaces.CommonServices;

namespace DomainServices.Services.Victims;

internal class VictimInputLogicSubservice(IAgeCalculationSubservice ageCalculationSubservice)
    : IVictimInputLogicSubservice
{
    public void ExecuteVictimInputLogic(VictimInputContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        if (contract.IsContaminationBiological == false && contract.IsContaminationRadiation == false && contract.IsContaminationChemical == false)
        {
            contract.Resource = false;
            contract.Staff = false;
        }

        // With a date of birth, Age and AgeEnum are recalculated; GenderAgeEnum is recalculated
        // only when Gender is also known.
        if (contract.DateOfBirth != null)
        {
            contract.Age = ageCalculationSubservice.CalculateAge((DateTime)contract.DateOfBirth);
            contract.AgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromAge((int)contract.Age);
            if (contract.Gender != null)
            {
                contract.GenderAgeEnum = VictimGenderEnumHelper.GetVictimAgeEnumFromVictimAgeEnumAndGenderEnum((VictimAgeEnum)contract.AgeEnum, (GenderEnum)contract.Gender);
            }
        }

        // This runs after the date-of-birth step, so a missing Gender is taken from the
        // GenderAgeEnum the caller sent. Gender is never null afterwards, because a null or
        // unmatched value gives Unknown.
        if (contract.Gender == null)
        {
            contract.Gender = GetGenderFromVictimGenderAge(contract.GenderAgeEnum);
        }

        if (contract.MapLatitude.HasValue != contract.MapLongitude.HasValue)
        {
            contract.CurrentMapLatitude = null;
            contract.CurrentMapLongitude = null;
        }
    }

    /// <summary>
    /// Child and adult variants map to the same gender; any other value, including null, maps to
    /// Unknown.
    /// </summary>
    private GenderEnum GetGenderFromVictimGenderAge(VictimGenderAgeEnum? genderAgeEnum)
    {
        switch (genderAgeEnum)
        {
            case VictimGenderAgeEnum.ChildMale:
            case VictimGenderAgeEnum.AdultMale:
                return GenderEnum.Male;

            case VictimGenderAgeEnum.ChildFemale:
            case VictimGenderAgeEnum.AdultFemale:
                return GenderEnum.Female;

            default:
                return GenderEnum.Unknown;
        }
    }
}
