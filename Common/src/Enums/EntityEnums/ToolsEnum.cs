/*
 * A single tool member, value 1, tied to one image name.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum ToolsEnum
	{
		[ImageAttribute("se_tool")]
		Tool=1

	}
}
