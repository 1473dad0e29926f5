using Interfaces.CommonServices;

namespace Services.CommonServices;

internal class AgeCalculationSubservice : IAgeCalculationSubservice
{
    public int CalculateAge(DateTime dateOfBirth)
    {
        var today = DateTime.UtcNow.Date;
        var age = today.Year - dateOfBirth.Year;
        if (dateOfBirth.Date > today.AddYears(-age))
        {
            age--;
        }

        return age;
    }
}
