/*
 * Eleven symbol menu entries, numbered 1 to 11, each linked through ImageAttribute to an icon
 * name. Some icon names use the se_ prefix and others end in _tool.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum ToolsMenuEnum
	{
		[ImageAttribute("se_undo")]
		SymbolUndo=1,
		[ImageAttribute("se_picture")]
		SymbolPicture=2,
		[ImageAttribute("se_export")]
		SymbolExport=3,
		[ImageAttribute("select_tool")]
		SymbolSelect=4,
		[ImageAttribute("drawing_tool")]
		SymbolDrawing=5,
		[ImageAttribute("se_colors")]
		SymbolColors=6,
		[ImageAttribute("arrow_tool")]
		SymbolArrow=7,
		[ImageAttribute("shape_square_tool")]
		SymbolRect=8,
		[ImageAttribute("text_tool")]
		SymbolText=9,
		[ImageAttribute("se_add_symbol")]
		SymbolAdd=10,
		[ImageAttribute("Close")]
		SymbolClose =11
	}
}
