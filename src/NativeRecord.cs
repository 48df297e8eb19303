/*
 * Wraps a native record that Module1.CreateRecord builds from the given columns. Its column count,
 * length and data are read through the handle stored in the record's first word. Release and
 * ReleaseUnmanaged free the record with Module1.b and then Module1.fqd and set it to null.
 * DisposeCore then always runs the base class cleanup with the same disposing flag.
 */
using System.Runtime.InteropServices;

public sealed partial class NativeRecord : bdh
{
  public a95 Context
  {
    get
    {
      return this.context;
    }
  }

  public override ae Kind
  {
    get
    {
      return ae.GetSessionKind();
    }
  }

  public override unsafe short ColumnCount
  {
    get
    {
      // record must be non-null here and in RecordLength and GetData, since each dereferences it
      // without a check. Dispose sets it to null.
      return Module1.fip(*(int*) this.record);
    }
  }

  public override unsafe int RecordLength
  {
    get
    {
      return Module1.b(*(int*) this.record);
    }
  }

  /// <summary>
  /// The engine keeps the columns under a handle that it writes in the record's first word.
  /// </summary>
  private unsafe NativeRecord(a95 context, yt[] columns)
  {
    this.context = context;
    this.record = Module1.CreateRecord(columns);
  }

  internal static NativeRecord Create(a95 context, yt[] columns)
  {
    return new NativeRecord(context, columns);
  }

  private unsafe aca* GetData()
  {
    return (aca*) *(int*) this.record;
  }

  protected sealed override void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      try
      {
        this.Release();
      }
      finally
      {
        // The finally runs the base cleanup even when Release throws.
        base.DisposeCore(true);
      }
    }
    else
    {
      try
      {
        this.ReleaseUnmanaged();
      }
      finally
      {
        base.DisposeCore(false);
      }
    }
  }

  private a95 context;
  private unsafe afe* record;

  private unsafe void ReleaseUnmanaged()
  {
    afe* pointer = this.record;
    if (pointer != null)
    {
      Module1.b(pointer);
      Module1.fqd((void*) pointer);
    }
    this.record = null;
  }

  private unsafe void Release()
  {
    afe* pointer = this.record;
    if (pointer != null)
    {
      Module1.b(pointer);
      Module1.fqd((void*) pointer);
    }
    // Nulling the field lets a second Dispose skip freeing.
    this.record = null;
  }
}
