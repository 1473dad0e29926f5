/*
 * Password use result codes where Code0 to Code2 are 0 to 2 and Correct is 3.
 */
namespace Common.Enums
{
    public enum UsePasswordResultCodeEnum
    {
        Code0 = 0, Code1 = 1, Code2 = 2,
        Correct = 3
    }
}
