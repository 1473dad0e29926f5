/*
 * Tags a controller class or action with an application module, two flags and a priority. It only
 * holds data and has no behaviour of its own.
 */
using Common.Enums;

namespace MiviZo.Attributes.Authorization;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class ApplicationModuleAttribute : Attribute
{
    public ApplicationModuleEnum ApplicationModuleEnum { get; set; }
    public bool VerifyCul { get; set; }
    public bool UpdateUserCurrentApplicationModule { get; set; }
    public ApplicationModuleAttributePriorityEnum Priority { get; set; }

    /// <summary>
    /// Only the module is required. Leaving out the rest gives VerifyCul true,
    /// UpdateUserCurrentApplicationModule true and Default priority.
    /// </summary>
    public ApplicationModuleAttribute(ApplicationModuleEnum applicationModuleEnum,
        bool verifyCul = true,
        bool updateUserCurrentApplicationModule = true,
        ApplicationModuleAttributePriorityEnum priority = ApplicationModuleAttributePriorityEnum.Default)
    {
        this.ApplicationModuleEnum = applicationModuleEnum;
        this.VerifyCul = verifyCul;
        this.UpdateUserCurrentApplicationModule = updateUserCurrentApplicationModule;
        this.Priority = priority;
    }
}
