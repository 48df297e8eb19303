/*
 * Keeps process-wide host state for the log engine: connection settings, an error message, one
 * multicast message handler and an initialized flag. Settings and handlers must be supplied before
 * MarkInitialized sets the flag, because after that Initialize and Message add throw a5m. Native
 * callers enter through OnMessageRaw, which builds a string and passes it to OnMessage. Logger
 * methods call OnMessage directly. Writes and handler calls take a LockScope on syncRoot, while
 * the getters read fields without it.
 */
using System.Runtime.InteropServices;

/// <summary>
/// All state is static and shared across the process. Changes to it go through a LockScope built
/// on syncRoot.
/// </summary>
public sealed class EngineHost
{
  /// <summary>
  /// Only stores the settings and leaves initialized false until MarkInitialized sets it. Before
  /// the engine starts, each call replaces the previous settings.
  /// </summary>
  public static void Initialize(EngineHost.ConnectionSettings connectionSettings)
  {
    LockScope scope = null;
    try
    {
      scope = new LockScope(EngineHost.syncRoot);
      if (EngineHost.initialized)
        throw new a5m("SelsaRen Log engine is already initialized for this process.");
      EngineHost.settings = connectionSettings;
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  public static void SetErrorMessage(string message)
  {
    LockScope scope = null;
    try
    {
      scope = new LockScope(EngineHost.syncRoot);
      EngineHost.errorMessage = message;
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  public static bool IsInitialized
  {
    [return: MarshalAs(UnmanagedType.U1)] get
    {
      return EngineHost.initialized;
    }
  }

  public static event EngineHost.MessageHandler Message
  {
    add
    {
      LockScope scope = null;
      try
      {
        scope = new LockScope(EngineHost.syncRoot);
        if (EngineHost.initialized)
          throw new a5m("SelsaRen Log engine is already initialized for this process.");
        // Delegate.Combine appends, so subscribing the same handler twice makes it run twice per
        // message.
        EngineHost.messageHandler = (EngineHost.MessageHandler) System.Delegate.Combine(EngineHost.messageHandler, value);
      }
      finally
      {
        if (scope != null)
          scope.Dispose();
      }
    }
    remove
    {
      LockScope scope = null;
      try
      {
        scope = new LockScope(EngineHost.syncRoot);
        // Delegate.Remove drops the last matching entry, and removing a handler that is not
        // subscribed leaves the list unchanged. Unlike add, removal is still allowed after
        // initialization.
        EngineHost.messageHandler = (EngineHost.MessageHandler) System.Delegate.Remove(EngineHost.messageHandler, value);
      }
      finally
      {
        if (scope != null)
          scope.Dispose();
      }
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  public static void OnMessage(ViewMode mode, string message)
  {
    LockScope scope = null;
    try
    {
      scope = new LockScope(EngineHost.syncRoot);
      // Handlers run while syncRoot is held. Other threads that set the error message, subscribe,
      // unsubscribe or send a message wait until every handler has returned.
      if (EngineHost.messageHandler != null)
        EngineHost.messageHandler(mode, message);
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  /// <summary>
  /// Takes no lock. StartEngine calls it while holding LogEngine.syncRoot, which is a different
  /// object from this class's syncRoot.
  /// </summary>
  internal static void EnsureNotInitialized()
  {
    if (EngineHost.initialized)
      throw new a5m("SelsaRen Log engine is already initialized for this process.");
  }

  internal static void MarkInitialized()
  {
    LockScope scope = null;
    try
    {
      scope = new LockScope(EngineHost.syncRoot);
      if (EngineHost.initialized)
        throw new a5m("SelsaRen Log engine is already initialized for this process.");
      EngineHost.initialized = true;
    }
    finally
    {
      if (scope != null)
        scope.Dispose();
    }
  }

  /// <summary>
  /// Returns early before allocating a string when there is no handler. The cast to ViewMode
  /// requires NativeMessageLevel values to match ViewMode values.
  /// </summary>
  internal static unsafe void OnMessageRaw(NativeMessageLevel mode, char* message)
  {
    // The handler is read without the lock, and OnMessage checks it again under the lock. If the
    // handler is removed in between, the string is built and then dropped.
    if (EngineHost.messageHandler == null)
      return;
    EngineHost.OnMessage((ViewMode) mode, new string(message));
  }

  internal static EngineHost.ConnectionSettings GetSettings()
  {
    return EngineHost.settings;
  }

  internal static string GetErrorMessage()
  {
    return EngineHost.errorMessage;
  }

  internal static bool HasMessageHandler
  {
    [return: MarshalAs(UnmanagedType.U1)] get
    {
      return EngineHost.messageHandler != null;
    }
  }

  private static object syncRoot = new object();
  private static bool initialized = false;
  private static EngineHost.ConnectionSettings settings = null;
  private static string errorMessage = null;
  private static EngineHost.MessageHandler messageHandler = null;

  public delegate void MessageHandler(ViewMode mode, string message);

  public sealed class ConnectionSettings
  {
    public bool UseWindowsAuth;
    public string Server;
    public string Database;
    public uint Timeout;
    public ushort Port;
  }
}
