/*
 * Owns a pointer to a native accessor. ReleaseUnmanaged, Release and DisposeCore(true) each free
 * it the same way, calling Module1.a and then Module1.fqd, and skip a null pointer.
 */
using System.Runtime.InteropServices;

internal class NativeAccessor : System.IDisposable
{
  private unsafe aia* accessor;

  private unsafe void ReleaseUnmanaged()
  {
    aia* pointer = this.accessor;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  private unsafe void Release()
  {
    aia* pointer = this.accessor;
    if (pointer == null)
      return;
    Module1.a(pointer);
    Module1.fqd((void*) pointer);
  }

  public unsafe ad6* GetRecord()
  {
    // Reads the first int-sized word at accessor and reinterprets it as ad6*. Both getters are
    // identical, and neither checks accessor for null.
    return (ad6*) *(int*) this.accessor;
  }

  public unsafe ad6* GetRecordPointer()
  {
    return (ad6*) *(int*) this.accessor;
  }

  protected virtual unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      aia* pointer = this.accessor;
      if (pointer == null)
        return;
      Module1.a(pointer);
      Module1.fqd((void*) pointer);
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
