/*
 * Exercises LogEngine and its host through the shared "Engine" collection fixture, which sets
 * EngineHost up once with server "alpha", an error message and a handler that collects each
 * message as "mode: text". Each test starts with an empty message list, so its assertions see only
 * what its own calls reported. The tests cover logger levels, the closed host setup, session
 * record sizes, installer logons, value comparison, reader handlers and native stream reads. The
 * fixture's Settings object is shared, so a test that changes it must put it back.
 */
using Xunit;

[Collection("Engine")]
public sealed class LogEngineTests
{
  public LogEngineTests(EngineFixture fixture)
  {
    this.fixture = fixture;
    // xUnit makes a new instance for each test, but the fixture lives across all of them, so
    // leftover messages must be cleared here.
    this.fixture.Messages.Clear();
  }

  private readonly EngineFixture fixture;

  [Fact]
  public void WriteSendsEachLevelToTheHost()
  {
    LogEngine.Logger logger = LogEngine.DefaultLogger;
    // The expected list shows that First and Second produce no message; only Third and above reach
    // the handler.
    logger.Write(ViewMode.First, "first");
    logger.Write(ViewMode.Second, "second");
    logger.Write(ViewMode.Third, "third {0}", 3);
    logger.Write(ViewMode.Fourth, "fourth {0}", 4.5);
    logger.Write(ViewMode.Fifth, "fifth");
    logger.Write(ViewMode.Sixth, "sixth {0} {1}", "a", "b");
    // For the unknown level 42, the expected list holds a Fifth warning about that level first,
    // then the formatted message itself at Fifth.
    logger.Write((ViewMode) 42, "odd {0}", 42);

    Assert.Equal(new string[] {
      "Third: third 3", "Fourth: fourth 4.5", "Fifth: fifth", "Sixth: sixth a b",
      "Fifth: Unknown log level 42, assuming error", "Fifth: odd 42" }, this.fixture.Messages);
  }

  [Fact]
  public void HostSetupIsClosedOnceTheEngineHasStarted()
  {
    // The fixture read IsInitialized before any LogEngine use. False there and true here shows
    // that touching LogEngine started the engine.
    Assert.False(this.fixture.InitializedBeforeStart);
    Assert.Equal("2008.06.0838", LogEngine.Version);
    Assert.True(EngineHost.IsInitialized);

    // Once the engine has started, Initialize and adding a Message handler both throw a5m.
    // Removing a handler, setting the error message and disposing DefaultLogger do not throw, and
    // the settings stay the fixture's.
    a5m error = Assert.Throws<a5m>(delegate { EngineHost.Initialize(new EngineHost.ConnectionSettings()); });
    Assert.Equal("SelsaRen Log engine is already initialized for this process.", error.Message);
    EngineHost.MessageHandler handler = delegate (ViewMode mode, string message) { };
    Assert.Throws<a5m>(delegate { EngineHost.Message += handler; });
    EngineHost.Message -= handler;
    EngineHost.SetErrorMessage("No server is set.");
    LogEngine.DefaultLogger.Dispose();
    Assert.Equal("alpha", EngineHost.GetSettings().Server);
  }

  [Fact]
  public void SessionRecordsComeFromTheirColumns()
  {
    a95 context = new a95();
    // Record length is the sum of the column lengths: 2 + 30 + 7 + 1 = 40 over 4 columns.
    NativeRecord first = LogEngine.CreateSession(context, new yt[] { new yt(2), new yt(30), new yt(7), new yt(1) });
    NativeRecord second = LogEngine.CreateSession(context, new yt[] { new yt(12) });

    Assert.Equal((short) 4, first.ColumnCount);
    Assert.Equal(40, first.RecordLength);
    first.Dispose();
    // A second Dispose must not throw.
    first.Dispose();
    Assert.Equal((short) 1, second.ColumnCount);
    Assert.Equal(12, second.RecordLength);
    Assert.Same(context, second.Context);
    Assert.NotNull(second.Kind);
    // Both records share one kind object.
    Assert.Same(first.Kind, second.Kind);
    second.Dispose();
  }

  [Fact]
  public void InstallerUsesTheDefaultServerLogon()
  {
    LogInstaller installer = LogEngine.CreateInstaller(new a95());
    installer.InstallComponents();
    installer.UninstallComponents();
    // Install copies, registers, then installs; uninstall undoes this in reverse order. With no
    // logon given, the messages name the default server logon.
    string[] expected = new string[] {
      "Third: Copied SelsaRen.Log", "Third: Registered SelsaRen.Log",
      "Third: Installed SelsaRen.Log on alpha as the default server logon",
      "Third: Uninstalled SelsaRen.Log from alpha as the default server logon",
      "Third: Unregistered SelsaRen.Log", "Third: Removed SelsaRen.Log" };
    Assert.Equal(expected, this.fixture.Messages);

    this.fixture.Messages.Clear();
#pragma warning disable CS0618
    // The legacy calls are marked obsolete, hence the suppressed warning, and they must report the
    // same six messages.
    installer.InstallComponentsLegacy();
    installer.UninstallComponentsLegacy();
#pragma warning restore CS0618
    Assert.Equal(expected, this.fixture.Messages);
    installer.Reset();
    installer.Dispose();
  }

  [Fact]
  public void InstallerUsesAGivenLogon()
  {
    LogInstaller installer = LogEngine.CreateInstaller(new a95());
    installer.InstallWithLogon("beta", "reader", "pw1");
    installer.UninstallWithLogon("beta", "reader", "pw1");
    Assert.Equal(new string[] {
      "Third: Copied SelsaRen.Log", "Third: Registered SelsaRen.Log",
      "Third: Installed SelsaRen.Log on beta as reader", "Third: Uninstalled SelsaRen.Log from beta as reader",
      "Third: Unregistered SelsaRen.Log", "Third: Removed SelsaRen.Log" }, this.fixture.Messages);
  }

  [Fact]
  public void InstallerWithoutAServerThrowsTheHostsErrorMessage()
  {
    // An empty server makes install throw with the host's error message. The finally restores
    // "alpha" because later tests share these settings.
    this.fixture.Settings.Server = "";
    try
    {
      LogInstaller installer = LogEngine.CreateInstaller(new a95());
      a5m error = Assert.Throws<a5m>(delegate { installer.InstallComponents(); });
      Assert.Equal("No server is set.", error.Message);
    }
    finally
    {
      this.fixture.Settings.Server = "alpha";
    }
  }

  [Fact]
  public void IsDifferentComparesValues()
  {
    ScopedResource value = new ScopedResource();
    // IsDifferent is true when just one side is null. It is false for two nulls, for the same
    // instance, and for two fresh instances.
    Assert.True(ScopedResource.IsDifferent(value, null));
    Assert.True(ScopedResource.IsDifferent(null, value));
    Assert.False(ScopedResource.IsDifferent(null, null));
    Assert.False(ScopedResource.IsDifferent(value, value));
    Assert.False(ScopedResource.IsDifferent(new ScopedResource(), new ScopedResource()));
    value.Dispose();
  }

  [Fact]
  public void ReaderTakesAndDropsHandlersAndDisposesTwice()
  {
    LogReader reader = LogEngine.CreateLogReader(new a95());
    LogReader.RowBatchHandler rows = delegate (LogReader source, ulong position, System.Collections.Generic.List<apt> batch) { };
    LogReader.RangeHandler range = delegate (LogReader source, ulong start, ulong end) { };
    LogReader.RowFilterHandler filter = delegate (LogReader source, ulong position) { return true; };
    reader.RowBatchRead += rows;
    reader.RangeProcessed += range;
    reader.RowFilter += filter;
    reader.RowBatchRead -= rows;
    reader.RangeProcessed -= range;
    reader.RowFilter -= filter;
    reader.Dispose();
    reader.Dispose();
    Assert.NotNull(LogEngine.CreateWriter(new a95()));
  }

  [Fact]
  public unsafe void StreamReadsItsNativeDataAndDisposesTwice()
  {
    // Builds a bke by hand: its first pointer field points at a 3-byte buffer, its 64-bit length
    // at offset 168 is 3, and an aji's first field points at the bke.
    byte* data = (byte*) System.Runtime.InteropServices.NativeMemory.Alloc((System.UIntPtr) 3);
    data[0] = 7;
    data[1] = 8;
    data[2] = 9;
    bke* value = (bke*) System.Runtime.InteropServices.NativeMemory.AllocZeroed((System.UIntPtr) sizeof(bke));
    *(byte**) value = data;
    *(long*) ((byte*) value + 168) = 3L;
    aji* source = (aji*) System.Runtime.InteropServices.NativeMemory.Alloc((System.UIntPtr) sizeof(aji));
    *(bke**) source = value;

    NativeStream stream = new NativeStream(source);
    byte[] buffer = new byte[5];
    // Asking for 4 bytes at offset 1 returns only the 3 available. buffer[0] and buffer[4] stay
    // zero, and Position advances to 3.
    Assert.Equal(3, stream.Read(buffer, 1, 4));
    Assert.Equal(new byte[] { 0, 7, 8, 9, 0 }, buffer);
    Assert.Equal(3L, stream.Position);
    stream.Dispose();
    stream.Dispose();
    System.Runtime.InteropServices.NativeMemory.Free(data);
  }
}
