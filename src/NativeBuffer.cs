/*
 * Owns a pointer to a native buffer. ReleaseUnmanaged, Release and DisposeCore(true) each call
 * Module1.a and then Module1.fqd on it when it is non-null.
 */
using System.Runtime.InteropServices;

internal class NativeBuffer : System.IDisposable
{
  private unsafe a0b* buffer;

  private unsafe void ReleaseUnmanaged()
  {
    a0b* pointer = this.buffer;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  private unsafe void Release()
  {
    a0b* pointer = this.buffer;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  protected virtual unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      a0b* pointer = this.buffer;
      if (pointer == null)
        return;
      Module1.a(pointer);
      Module1.fqd((void*) pointer);
    }
    else
    {
      // The non-disposing path reaches the same two calls through ReleaseUnmanaged.
      this.ReleaseUnmanaged();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }
}
