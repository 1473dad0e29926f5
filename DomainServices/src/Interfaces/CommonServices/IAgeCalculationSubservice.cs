/*
 * Computes an integer age from a date of birth.
 */
namespace Interfaces.CommonServices
{
    using System;

    public interface IAgeCalculationSubservice
    {
        int CalculateAge(DateTime dateOfBirth);
    }
}
