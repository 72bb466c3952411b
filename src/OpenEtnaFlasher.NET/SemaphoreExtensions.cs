using System.Threading;

namespace OpenEtnaFlasher.NET
{
    static class SemaphoreExtensions
    {
        public static void Pend(this Semaphore semaphore)
        {
            semaphore.WaitOne();
        }

        public static void Post(this Semaphore semaphore)
        {
            semaphore.Release();
        }
    }
}
