using System.Runtime.InteropServices;

public sealed partial class ScopedResource : System.IDisposable
{
  private void ReleaseUnmanaged()
  {
  }

  private void Release()
  {
  }

  [System.Runtime.CompilerServices.SpecialName]
  [return: MarshalAs(UnmanagedType.U1)]
  public static bool IsDifferent(ScopedResource left, ScopedResource right)
  {
    // IsDifferent returns the negation of AreEqual(left, right), so any change to AreEqual's
    // matching rule also changes this result.
    return !ScopedResource.AreEqual(left, right);
  }

  /// <summary>
  /// True for the same reference, false when only one is null. Otherwise the kinds and IsNull must
  /// match, and unless both are null values, so must their data.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool AreEqual(ScopedResource left, ScopedResource right)
  {
    if (left == right)
      return true;
    if (left == null || right == null)
      return false;
    if (left.kind != right.kind || left.isNull != right.isNull)
      return false;
    return left.isNull || object.Equals(left.data, right.data);
  }

  public bool IsNull
  {
    [return: MarshalAs(UnmanagedType.U1)] get
    {
      return this.isNull;
    }
  }

  public @if Kind
  {
    get
    {
      return this.kind;
    }
  }

  public object GetTag()
  {
    return this.tag;
  }

  internal unsafe arl* GetNativeHandle()
  {
    return this.handle.GetHandle();
  }

  internal ValueData Data
  {
    get
    {
      return this.data;
    }
  }

  /// <summary>
  /// Only the disposing path releases the handle. When disposing is false, nothing here runs.
  /// </summary>
  protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.handle.Dispose();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    // SuppressFinalize comes after the disposing call, so the runtime skips finalization for an
    // object that is already released.
    System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// ThreadStatic gives each thread its own threadOwner value, which starts as null on every
  /// thread.
  /// </summary>
  [System.ThreadStatic]
  private static NativeHandleOwner threadOwner;
  private readonly NativeValueHandle handle;
  private @if kind;
  private ValueData data;
  private object tag;
  private bool isNull;
  private static string nullText = "NULL";
  private static string invalidText = "NULL/*INVALID VALUE*/";
}
