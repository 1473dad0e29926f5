/*
 * Supported languages numbered 1 to 4, so the zero default names none of them.
 */
using Common.Attributes;


namespace Common.Enums;

[GenerateClientEnum]
public enum Language
{
    English = 1,
    Polish = 2,
    German = 3,
    Arabic = 4
}
