/*
 * A one-way, thread-safe stop flag: Stop sets it, IsStopRequested polls it, and nothing clears it.
 */
namespace LowLevelFormat.Core;

public sealed class DeviceOperationController
{
    private int stopRequested;

    public bool IsStopRequested => Volatile.Read(ref stopRequested) != 0;

    public void Stop()
    {
        Interlocked.Exchange(ref stopRequested, 1);
    }
}
