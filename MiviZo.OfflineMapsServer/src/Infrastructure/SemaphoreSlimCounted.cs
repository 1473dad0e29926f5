/*
 * Pairs a one-slot semaphore with a counter. The counter changes only through the increment and
 * decrement methods and is independent of the semaphore.
 */
using System.Threading;

namespace MiviZo.OfflineMapsServer.Infrastructure
{
	public class SemaphoreSlimCounted
	{
		public SemaphoreSlim Semaphore { get; }
		public int Counter { get; private set; }

		public SemaphoreSlimCounted()
		{
			Semaphore = new(1, 1);
			Counter = 0;
		}

		public void IncrementCounter()
		{
			Counter++;
		}

		public void DecrementCounter()
		{
			Counter--;
		}
	}
}
