using System.Runtime.InteropServices;

/// <summary>
/// Wraps a NativeBuffer created in the constructor and disposes it when disposed, while its own
/// release methods do no work.
/// </summary>
public sealed class NativeBufferOwner : System.IDisposable
{
  private readonly NativeBuffer buffer;

  public NativeBufferOwner()
  {
    this.buffer = new NativeBuffer();
  }

  private void ReleaseUnmanaged()
  {
  }

  private void Release()
  {
    this.ReleaseUnmanaged();
  }

  protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      try
      {
        // Release ends in the empty ReleaseUnmanaged, and the finally still disposes the buffer if
        // it throws. The non-disposing path leaves the buffer alone.
        this.Release();
      }
      finally
      {
        this.buffer.Dispose();
      }
    }
    else
    {
      this.ReleaseUnmanaged();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }
}
