/*
 * Keeps the feature name both in FeatureName and inside the message text.
 */
using System;

namespace Common.Exceptions;

public class LicenseFeatureIsDisabledException : Exception
{
    public string FeatureName { get; set; }

    public LicenseFeatureIsDisabledException(string featureName) : base($"License feature is disabled: {featureName}.")
    {
        FeatureName = featureName;
    }
}
