/// <summary>
/// The kind of a ScopedResource value.
/// </summary>
public enum @if
{
}

/// <summary>
/// The data of a ScopedResource value.
/// </summary>
internal sealed class ValueData
{
}

/// <summary>
/// The native handle of a ScopedResource value. Dispose frees it with Module1.fqd.
/// </summary>
internal struct NativeValueHandle
{
  private unsafe arl* handle;

  internal unsafe arl* GetHandle()
  {
    return this.handle;
  }

  public unsafe void Dispose()
  {
    Module1.fqd((void*) this.handle);
  }
}
