/*
 * Wraps a landmark object share form input in one property.
 */
using Contracts.ObjectManagement.Share;

namespace Contracts.ObjectManagement;

public class LandmarkObjectShareContract
{
    public LandmarkObjectShareFormInputContract ShareContract { get; set; }
}
