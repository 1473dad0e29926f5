/*
 * Attaches visibility and default-enabled flags for a filter plus a license feature name, which
 * defaults to an empty string and is set only by the constructor.
 */
using System;

namespace Common.Attributes
{
    public class OverviewFilterOptionsAttribute : Attribute
    {
        public bool IsVisible { get; set; }

        public bool IsEnabledByDefault { get; set; }

        public string LicenseFeatureName { get; private set; }

        public OverviewFilterOptionsAttribute(bool isVisible, bool isEnabledByDefault, string licenseFeatureName = "")
        {
            IsVisible = isVisible;
            IsEnabledByDefault = isEnabledByDefault;
            LicenseFeatureName = licenseFeatureName;
        }
    }
}
