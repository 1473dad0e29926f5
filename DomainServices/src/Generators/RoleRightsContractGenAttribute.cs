/*
 * Class-only attribute that carries one settable Type value, RoleRightType.
 */
namespace Generators;

[AttributeUsage(AttributeTargets.Class)]
public class RoleRightsContractGenAttribute : Attribute
{
	public Type RoleRightType { get; set; }
}
