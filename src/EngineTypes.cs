/// <summary>
/// A lock scope: the constructor enters System.Threading.Monitor on the object, Dispose exits it.
/// </summary>
internal sealed class LockScope : System.IDisposable
{
  internal LockScope(object syncRoot)
  {
    this.syncRoot = syncRoot;
    System.Threading.Monitor.Enter(this.syncRoot);
  }

  public void Dispose()
  {
    System.Threading.Monitor.Exit(this.syncRoot);
  }

  private readonly object syncRoot;
}

public sealed class a5m : System.Exception
{
  public a5m(string message)
    : base(message)
  {
  }
}

/// <summary>
/// The native side's message levels. The values match ViewMode, so EngineHost.OnMessageRaw can cast
/// one to the other.
/// </summary>
internal enum NativeMessageLevel
{
  Second = 2,
  First = 1,
  Fifth = 5,
  Sixth = 6,
  Fourth = 4,
  Third = 3
}
