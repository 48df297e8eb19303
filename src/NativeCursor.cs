/*
 * Owns a pointer to a native cursor, which LogInstaller creates and disposes. When the pointer is
 * non-null, it is freed through Module1.a and then Module1.fqd.
 */
using System.Runtime.InteropServices;

internal class NativeCursor : System.IDisposable
{
  private unsafe zr* cursor;

  private unsafe void ReleaseUnmanaged()
  {
    zr* pointer = this.cursor;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  private unsafe void Release()
  {
    zr* pointer = this.cursor;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  protected virtual unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      zr* pointer = this.cursor;
      if (pointer == null)
        return;
      Module1.a(pointer);
      Module1.fqd((void*) pointer);
    }
    else
    {
      // The non-disposing path repeats the disposing branch's steps through ReleaseUnmanaged.
      this.ReleaseUnmanaged();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }
}
