/*
 * Translates a license organization into the matching resource service, with one case per named
 * organization.
 */
using Common.Enums.EntityEnums;
using Licensing.Enums;

namespace Licensing.Helpers;
public class OrganizationEnumHelper
{
    /// <summary>
    /// Each named organization maps to its like-named service; for example, FIRE gives
    /// ResourceServicesEnum.Fire and USAR gives Usar.
    /// </summary>
    public static ResourceServicesEnum GetResourceServiceByOrganization(OrganizationEnum value)
    {
        ResourceServicesEnum result;
        switch (value)
        {
            case OrganizationEnum.ARMY: //ResourceServicesEnum.Army 
                result = ResourceServicesEnum.Army;
                break;
            case OrganizationEnum.EMS: //ResourceServicesEnum.EMS 
                result = ResourceServicesEnum.EMS;
                break;
            case OrganizationEnum.FIRE: //ResourceServicesEnum.Fire 
                result = ResourceServicesEnum.Fire;
                break;
            case OrganizationEnum.OTHER: //ResourceServicesEnum.Other 
                result = ResourceServicesEnum.Other;
                break;
            case OrganizationEnum.POLICE: //ResourceServicesEnum.Police 
                result = ResourceServicesEnum.Police;
                break;
            case OrganizationEnum.USAR: //ResourceServicesEnum.Usar 
                result = ResourceServicesEnum.Usar;
                break;
            // Administration and any integer cast to OrganizationEnum outside 1 to 6 land here and
            // become Other, the same result as OTHER itself, so the return value cannot tell them
            // apart.
            default:
                result = ResourceServicesEnum.Other;
                break;
        }
        return result;
    }
}
