/*
 * Declares the Program class, whose static Main method receives the command-line arguments.
 */
namespace MiviZo.RestApi
{
#pragma warning disable SA1600 // Elements should be documented

    public class Program
	{
		public static void Main(string[] args)
		{
		}
	}
#pragma warning restore SA1600 // Elements should be documented
}
