/*
 * Owns a native pointer and frees it with Module1.a and then Module1.fqd when it is non-null.
 * DisposeCore(true) does these steps inline, and the non-disposing path calls ReleaseUnmanaged,
 * which repeats them.
 */
using System.Runtime.InteropServices;

internal class NativeHandleOwner : System.IDisposable
{
  private unsafe bgy* handle;

  protected virtual unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      bgy* pointer = this.handle;
      if (pointer != null)
      {
        // Module1.a receives the pointer before Module1.fqd is given the same address.
        Module1.a(pointer);
        Module1.fqd((void*) pointer);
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

  private unsafe void ReleaseUnmanaged()
  {
    bgy* pointer = this.handle;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  private unsafe void Release()
  {
    bgy* pointer = this.handle;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }
}
