/// <summary>
/// Plays the host: sets the engine up with the server given, prints every engine message, makes a
/// session record of the column lengths given, then installs and uninstalls with the default logon.
/// Usage: SERVER LENGTH...
/// </summary>
public static class Program
{
  public static void Main(string[] args)
  {
    EngineHost.ConnectionSettings settings = new EngineHost.ConnectionSettings();
    settings.Server = args[0];
    EngineHost.Initialize(settings);
    EngineHost.SetErrorMessage("No server is set for the log engine.");
    EngineHost.Message += new EngineHost.MessageHandler(Program.Print);

    System.Console.WriteLine("Version " + LogEngine.Version);
    LogEngine.DefaultLogger.Write(ViewMode.Third, "Engine started for server {0}", settings.Server);

    yt[] columns = new yt[args.Length - 1];
    for (int index = 1; index < args.Length; index++)
      columns[index - 1] = new yt(int.Parse(args[index]));
    a95 context = new a95();
    NativeRecord record = LogEngine.CreateSession(context, columns);
    System.Console.WriteLine("Session: " + record.ColumnCount + " columns, " + record.RecordLength + " bytes");
    record.Dispose();

    LogInstaller installer = LogEngine.CreateInstaller(context);
    installer.InstallComponents();
    installer.UninstallComponents();
    installer.Dispose();
  }

  private static void Print(ViewMode mode, string message)
  {
    System.Console.WriteLine("[" + mode + "] " + message);
  }
}
