/*
 * Event kinds with Session as 1 and Data as 2.
 */
namespace Common.Enums
{
    public enum RabbitEventEnum
    {
        Session = 1,
        Data = 2
    }
}
