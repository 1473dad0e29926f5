/*
 * Contract that checks an activation against a license and returns an
 * ActivationVerificationResultEnum outcome.
 */
using Licensing.Enums;

namespace Licensing.Interfaces;

public interface IActivationVerificationService
{
    ActivationVerificationResultEnum Verify(Activation activation, License license);
}
