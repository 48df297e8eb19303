/*
 * Owns a pointer to a native handle and frees it with Module1.b and then Module1.fqd.
 * ReleaseUnmanaged, Release and DisposeCore(true) perform the same steps.
 */
using System.Runtime.InteropServices;

public sealed class NativeHandle : System.IDisposable
{
  private unsafe a36* handle;

  private unsafe void ReleaseUnmanaged()
  {
    a36* pointer = this.handle;
    if (pointer != null)
    {
      Module1.b(pointer);
      Module1.fqd((void*) pointer);
    }
    // Clearing the field makes a later release or Dispose see null and skip freeing, so disposing
    // twice frees once.
    this.handle = null;
  }

  private unsafe void Release()
  {
    a36* pointer = this.handle;
    if (pointer != null)
    {
      Module1.b(pointer);
      Module1.fqd((void*) pointer);
    }
    this.handle = null;
  }

  private unsafe a36* GetPointer()
  {
    return this.handle;
  }

  protected unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      a36* pointer = this.handle;
      if (pointer != null)
      {
        Module1.b(pointer);
        Module1.fqd((void*) pointer);
      }
      this.handle = null;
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
