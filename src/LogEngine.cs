/*
 * Starts the native log engine the first time any static member of LogEngine is used, and hands
 * out readers, writers, installers, sessions and a shared Logger. The static constructor builds
 * syncRoot and the default Logger. StartEngine then checks EngineHost, runs Module1.f through
 * InitializeEngine and marks EngineHost initialized, so EngineHost.Initialize and Message
 * subscriptions must happen before that first use. Logger.Write maps ViewMode levels onto private
 * methods that format the text and send it to EngineHost.OnMessage.
 */
using System.Runtime.InteropServices;

public sealed partial class LogEngine : System.IDisposable
{
  public static LogReader CreateLogReader(a95 context)
  {
    return new LogReader(context);
  }

  public static bpb CreateWriter(a95 context)
  {
    return new bpb(context);
  }

  public static LogInstaller CreateInstaller(a95 context)
  {
    return new LogInstaller(context);
  }

  /// <summary>
  /// The preceding call adds nothing beyond the static constructor, which has already run. The
  /// columns go unchanged to NativeRecord.Create.
  /// </summary>
  public static NativeRecord CreateSession(a95 context, yt[] columns)
  {
    LogEngine.EnsureInitialized();
    return NativeRecord.Create(context, columns);
  }

  public static LogEngine.Logger DefaultLogger
  {
    get
    {
      return LogEngine.defaultLogger;
    }
  }

  public static string Version
  {
    get
    {
      return "2008.06.0838";
    }
  }

  public static IValueWriter ValueWriter
  {
    get
    {
      // Starts null, and the setter takes no lock.
      return LogEngine.valueWriter;
    }
    set
    {
      LogEngine.valueWriter = value;
    }
  }

  /// <summary>
  /// Empty. By the time any static member runs, the static constructor has either started the
  /// engine or failed with a TypeInitializationException.
  /// </summary>
  internal static void EnsureInitialized()
  {
  }

  internal static void InitializeEngine()
  {
    Module1.f();
  }

  /// <summary>
  /// Starts the engine once per process. From then on EngineHost.Initialize and Message += throw a5m.
  /// </summary>
  private static void StartEngine()
  {
    LockScope scope = null;
    try
    {
      scope = new LockScope(LogEngine.syncRoot);
      // EnsureNotInitialized comes first, so Module1.f does not run when the host is already
      // initialized. If InitializeEngine throws, MarkInitialized is skipped and the flag stays
      // false.
      EngineHost.EnsureNotInitialized();
      LogEngine.InitializeEngine();
      EngineHost.MarkInitialized();
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  /// <summary>
  /// syncRoot and defaultLogger are created before StartEngine() runs, so it can use them. If this
  /// constructor throws, the type cannot be used again in this app domain.
  /// </summary>
  static LogEngine()
  {
    LogEngine.syncRoot = new object();
    LogEngine.valueWriter = null;
    LogEngine.defaultLogger = new LogEngine.Logger();
    LogEngine.StartEngine();
  }

  private LogEngine()
  {
  }

  private void ReleaseUnmanaged()
  {
  }

  private void Release()
  {
  }

  protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }

  private static object syncRoot;
  private static IValueWriter valueWriter;
  private static LogEngine.Logger defaultLogger;

  public sealed partial class Logger : System.IDisposable
  {
    /// <summary>
    /// WriteDebug and WriteVerbose have empty bodies, so their format and arguments are discarded.
    /// </summary>
    public void WriteDebug(string format, params object[] args)
    {
    }

    public void WriteVerbose(string format, params object[] args)
    {
    }

    /// <summary>
    /// First and Second are dropped. Third through Sixth go to WriteInformation, WriteWarning,
    /// WriteError and WriteFatal. Any other value writes a notice and then the message, both through
    /// WriteError. For example, (ViewMode)99 writes "Unknown log level 99, assuming error".
    /// </summary>
    public void Write(ViewMode mode, string format, params object[] args)
    {
      switch (mode)
      {
        case ViewMode.First:
          break;
        case ViewMode.Second:
          break;
        case ViewMode.Third:
          this.WriteInformation(format, args);
          break;
        case ViewMode.Fourth:
          this.WriteWarning(format, args);
          break;
        case ViewMode.Fifth:
          this.WriteError(format, args);
          break;
        case ViewMode.Sixth:
          this.WriteFatal(format, args);
          break;
        default:
          this.WriteError(string.Format("Unknown log level {0}, assuming error", mode), new object[0]);
          this.WriteError(format, args);
          break;
      }
    }

    internal Logger()
    {
    }

    /// <summary>
    /// string.Format runs before OnMessage. A format whose placeholders exceed args throws
    /// FormatException, and no handler sees the message.
    /// </summary>
    private void WriteInformation(string format, object[] args)
    {
      EngineHost.OnMessage(ViewMode.Third, string.Format(format, args));
    }

    private void WriteWarning(string format, object[] args)
    {
      EngineHost.OnMessage(ViewMode.Fourth, string.Format(format, args));
    }

    private void WriteError(string format, object[] args)
    {
      EngineHost.OnMessage(ViewMode.Fifth, string.Format(format, args));
    }

    private void WriteFatal(string format, object[] args)
    {
      EngineHost.OnMessage(ViewMode.Sixth, string.Format(format, args));
    }

    private void ReleaseUnmanaged()
    {
      LogEngine.InitializeEngine();
    }

    private void Release()
    {
      LogEngine.InitializeEngine();
    }

    protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both disposal paths end in InitializeEngine, which calls Module1.f. The non-disposing path
      // gets there through ReleaseUnmanaged.
      if (disposing)
        LogEngine.InitializeEngine();
      else
        this.ReleaseUnmanaged();
    }

    public void Dispose()
    {
      this.DisposeCore(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
