/*
 * Checks whether the MAC addresses a license was activated for overlap with the machine's current
 * ones. Both lists drop null or empty entries, then lose dashes, get trimmed and are lower-cased,
 * so dashed upper-case and bare lower-case forms compare equal. A single shared entry is enough.
 */
using Licensing.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Licensing.Services
{
    public class MacAddressVerificationService : IMacAddressVerificationService
    {
        public bool Verify(string[] activationMacAddresses, string[] currentMacAddresses)
        {
            // The wildcard is tested before normalization, so only the exact entry ALL counts;
            // "all" or " ALL" do not.
            if (activationMacAddresses.Contains("ALL"))
            {
                return true;
            }

            activationMacAddresses = RemoveDashSignWithTrimWithToLower(RemoveEmpty(activationMacAddresses)).ToArray();
            currentMacAddresses = RemoveDashSignWithTrimWithToLower(RemoveEmpty(currentMacAddresses)).ToArray();

            return activationMacAddresses.Intersect(currentMacAddresses).Any();
        }

        private string RemoveDashSign(string value) => value?.Replace("-", "");
        private IEnumerable<string> RemoveDashSignWithTrimWithToLower(IEnumerable<string> values) => values.Select(x => RemoveDashSign(x).Trim().ToLower());
        private IEnumerable<string> RemoveEmpty(IEnumerable<string> values) => values.Where(x => !string.IsNullOrEmpty(x));
    }
}
