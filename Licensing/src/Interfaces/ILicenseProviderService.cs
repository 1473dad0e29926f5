/*
 * Builds a License from license XML with an optional synchronization role, or from an existing
 * license with optional organization, scenario and geomaps levels and a required role.
 */
using System.Xml;
using Common.Enums.EntityEnums;
using Licensing.Enums;

namespace Licensing.Interfaces;

public interface ILicenseProviderService
{
    License Get(
        XmlDocument licenseXml,
        SynchronizationRoleEnum? synchronizationRole = null);

    License CopyWithOverridedProperties(
        License license,
        OrganizationEnum? organization,
        ScenarioLevelEnum? scenarioLevel,
        GeomapsLevelEnum? geomapsLevel,
        SynchronizationRoleEnum synchronizationRole);
}
