/*
 * Static map file filters numbered 1 to 3, starting at WithStaticMapFiles.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum StaticMapFileFilterTypeEnum
{
    WithStaticMapFiles = 1,

    WithoutStaticMapFiles,
    
    StaticMapsOnly,
}
