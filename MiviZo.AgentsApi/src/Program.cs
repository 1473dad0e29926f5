/*
 * Declares the program entry point, whose Main ignores its arguments and returns at once.
 */
namespace MiviZo.AgentsApi
{
    public class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
