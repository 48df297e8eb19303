using System.Runtime.InteropServices;

/// <summary>
/// The engine context that every LogEngine factory takes.
/// </summary>
public sealed class a95
{
}

/// <summary>
/// A column of a session record, given by its byte length.
/// </summary>
public sealed class yt
{
  public yt(int length)
  {
    this.length = length;
  }

  internal readonly int length;
}

/// <summary>
/// A record kind. There is one kind, the session kind, which GetSessionKind() returns.
/// </summary>
public sealed class ae
{
  internal static ae GetSessionKind()
  {
    return ae.session;
  }

  private static readonly ae session = new ae();
}

/// <summary>
/// Base of NativeRecord. It holds nothing of its own to release.
/// </summary>
public abstract class bdh : System.IDisposable
{
  public abstract ae Kind { get; }

  public abstract short ColumnCount { get; }

  public abstract int RecordLength { get; }

  protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }
}
