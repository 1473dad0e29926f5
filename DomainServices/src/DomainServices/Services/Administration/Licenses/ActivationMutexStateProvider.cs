/*
 * Keeps the activation result in a static field, so every instance reads one shared value.
 */
using Common.Interfaces;

namespace DomainServices.Services.Administration.Licenses
{
    public class ActivationMutexStateProvider : IActivationMutexStateProvider
    {
        private static bool? isValid;

        public void SetIsValid(bool? value)
        {
            isValid = value;
        }

        public bool? IsValid() => isValid;

    }
}
