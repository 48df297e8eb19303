/*
 * Holds the read-side state of a log reader: a context, three events, cancel flags and a cache of
 * weak references keyed by CacheKey. Subscribing to RowBatchRead, RangeProcessed and RowFilter is
 * serialized on the instance through MethodImplOptions.Synchronized. The protected On... methods
 * copy the delegate to a local before calling it. RemoveCacheEntry takes a LockScope on the reader
 * before touching the cache, while Dispose and Release clear it without one. ReadStatistics holds
 * counters and times for a read, and Column numbers the columns.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public sealed partial class LogReader : System.IDisposable
{
  internal LogReader(a95 context)
  {
    this.context = context;
    // Values are WeakReferences, so entries do not keep their targets alive. ClearCache drops the
    // entries and does not dispose what they point to.
    this.cache = new System.Collections.Generic.Dictionary<CacheKey, System.WeakReference>();
  }

  private void ClearCache()
  {
    this.cache.Clear();
  }

  /// <summary>
  /// Release, Dispose and the non-disposing path all end in ClearCache().
  /// </summary>
  private void Release()
  {
    this.ClearCache();
  }

  public event LogReader.RowBatchHandler RowBatchRead
  {
    // Synchronized on an instance accessor locks this object, so two concurrent subscribes cannot
    // lose a handler in the read-combine-write.
    [MethodImpl(MethodImplOptions.Synchronized)] add
    {
      this.rowBatchRead = (LogReader.RowBatchHandler) System.Delegate.Combine(this.rowBatchRead, value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove
    {
      this.rowBatchRead = (LogReader.RowBatchHandler) System.Delegate.Remove(this.rowBatchRead, value);
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected void OnRowBatchRead(LogReader reader, ulong position, System.Collections.Generic.List<apt> rows)
  {
    // Because of the local copy, a remove on another thread after the null check cannot turn the
    // call into a null invocation.
    LogReader.RowBatchHandler handler = this.rowBatchRead;
    if (handler == null)
      return;
    handler(reader, position, rows);
  }

  public event LogReader.RangeHandler RangeProcessed
  {
    [MethodImpl(MethodImplOptions.Synchronized)] add
    {
      this.rangeProcessed = (LogReader.RangeHandler) System.Delegate.Combine(this.rangeProcessed, value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove
    {
      this.rangeProcessed = (LogReader.RangeHandler) System.Delegate.Remove(this.rangeProcessed, value);
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected void OnRangeProcessed(LogReader reader, ulong start, ulong end)
  {
    LogReader.RangeHandler handler = this.rangeProcessed;
    if (handler == null)
      return;
    handler(reader, start, end);
  }

  public event LogReader.RowFilterHandler RowFilter
  {
    [MethodImpl(MethodImplOptions.Synchronized)] add
    {
      this.rowFilter = (LogReader.RowFilterHandler) System.Delegate.Combine(this.rowFilter, value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)] remove
    {
      this.rowFilter = (LogReader.RowFilterHandler) System.Delegate.Remove(this.rowFilter, value);
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  [return: MarshalAs(UnmanagedType.U1)]
  protected bool OnRowFilter(LogReader reader, ulong position)
  {
    LogReader.RowFilterHandler handler = this.rowFilter;
    // Every subscriber runs, but only the last one's return value is returned. With no subscriber
    // the result is false.
    if (handler != null)
      return handler(reader, position);
    return false;
  }

  public bool Cancel
  {
    [return: MarshalAs(UnmanagedType.U1)] get
    {
      // The getter reports cancelled while the setter writes cancelRequested, so assigning true
      // does not change what Cancel reads back.
      return this.cancelled;
    }
    [param: MarshalAs(UnmanagedType.U1)] set
    {
      this.cancelRequested = value;
    }
  }

  /// <summary>
  /// The LockScope is disposed in finally even if Remove throws. Removing a key that is absent
  /// returns false and does not throw.
  /// </summary>
  internal void RemoveCacheEntry(CacheKey entry)
  {
    LockScope scope = null;
    try
    {
      // The lock is taken on the reader instance itself.
      scope = new LockScope(this);
      this.cache.Remove(entry);
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  /// <summary>
  /// Both branches call ClearCache(), so Dispose and the non-disposing path run the same cleanup.
  /// </summary>
  protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.ClearCache();
    }
    else
    {
      this.ClearCache();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }

  private LogReader.RowBatchHandler rowBatchRead;
  private LogReader.RangeHandler rangeProcessed;
  private LogReader.RowFilterHandler rowFilter;
  private a95 context;
  private unsafe avd* nativeReader;
  private unsafe bta* nativeState;
  private bool cancelled;
  private ulong position;
  private bool cancelRequested;
  private System.Collections.Generic.Dictionary<CacheKey, System.WeakReference> cache;

  public class ReadStatistics
  {
    public ulong RowsRead;
    public ulong PagesRead;
    public ulong BytesRead;
    public System.DateTime StartTime;
    public System.DateTime EndTime;
    public ulong ReadCount;
    public ulong WriteCount;
    public ulong SkippedCount;
    public ulong ExtraCount;

    public ReadStatistics()
    {
      this.RowsRead = 0UL;
      this.PagesRead = 0UL;
      this.BytesRead = 0UL;
      // Counters start at zero, and the times start at the DateTime extremes rather than the
      // current time.
      this.StartTime = System.DateTime.MinValue;
      this.EndTime = System.DateTime.MaxValue;
      this.ReadCount = 0UL;
      this.WriteCount = 0UL;
      this.SkippedCount = 0UL;
      this.ExtraCount = 0UL;
    }
  }

  /// <summary>
  /// The values cover 0 through 20 once each, declared out of numeric order. The numbers, not the
  /// order, identify a column: moving members changes nothing, while renumbering changes every
  /// value passed around.
  /// </summary>
  public enum Column : int
  {
    TransactionId = 15, // 0x0000000F
    SlotId = 17, // 0x00000011
    PageId = 16, // 0x00000010
    Spid = 13, // 0x0000000D
    Lsn = 12, // 0x0000000C
    Description = 9, // 0x00000009
    LogOperation = 19, // 0x00000013
    Schema = 10, // 0x0000000A
    Object = 3, // 0x00000003
    Duration = 18, // 0x00000012
    Database = 11, // 0x0000000B
    ApplicationName = 7, // 0x00000007
    Reason = 14, // 0x0000000E
    LogContext = 20, // 0x00000014
    Login = 8, // 0x00000008
    ClientHost = 6, // 0x00000006
    User = 5, // 0x00000005
    Table = 4, // 0x00000004
    Operation = 2, // 0x00000002
    State = 1, // 0x00000001
    BeginTime = 0, // 0x00000000
  }

  public delegate void RangeHandler(LogReader reader, ulong start, ulong end);

  public delegate void RowBatchHandler(LogReader reader, ulong position, System.Collections.Generic.List<apt> rows);

  /// <summary>
  /// The bool result is marshaled as one byte, matching the U1 return on OnRowFilter.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public delegate bool RowFilterHandler(LogReader reader, ulong position);
}
