using System.Runtime.InteropServices;

public sealed partial class LogInstaller : System.IDisposable
{
  /// <summary>
  /// Runs the same steps, in the same order, as InstallComponents.
  /// </summary>
  [System.Obsolete("SelsaRen.Log.InstallComponents() has been deprecated. Use InstallComponentsWithDefaultServerLogon() or InstallComponentsWithServerLogon() instead.")]
  public void InstallComponentsLegacy()
  {
    this.CopyComponents();
    this.RegisterComponents();
    this.InstallOnDefaultServer();
  }

  /// <summary>
  /// Runs the same steps, in the same order, as UninstallComponents.
  /// </summary>
  [System.Obsolete("SelsaRen.Log.UninstallComponents() has been deprecated. Use UninstallComponentsWithDefaultServerLogon() or UninstallComponentsWithServerLogon() instead.")]
  public void UninstallComponentsLegacy()
  {
    this.UninstallFromDefaultServer();
    this.UnregisterComponents();
    this.RemoveComponents();
  }

  public void InstallComponents()
  {
    this.CopyComponents();
    this.RegisterComponents();
    this.InstallOnDefaultServer();
  }

  public void UninstallComponents()
  {
    this.UninstallFromDefaultServer();
    this.UnregisterComponents();
    this.RemoveComponents();
  }

  /// <summary>
  /// Same as InstallComponents, except that the last step, InstallOnDefaultServer, is replaced by
  /// InstallOnServer(server, login, password).
  /// </summary>
  public void InstallWithLogon(string server, string login, string password)
  {
    this.CopyComponents();
    this.RegisterComponents();
    this.InstallOnServer(server, login, password);
  }

  /// <summary>
  /// Same as UninstallComponents, except that the first step, UninstallFromDefaultServer, is replaced
  /// by UninstallFromServer(server, login, password).
  /// </summary>
  public void UninstallWithLogon(string server, string login, string password)
  {
    this.UninstallFromServer(server, login, password);
    this.UnregisterComponents();
    this.RemoveComponents();
  }

  internal LogInstaller(a95 context)
  {
    this.context = context;
    this.cursor = new NativeCursor();
    this.componentNames = new string[] { "SelsaRen.Log" };
  }

  /// <summary>
  /// Copies the components to this machine. RemoveComponents() removes them.
  /// </summary>
  private void CopyComponents()
  {
    foreach (string name in this.componentNames)
      Module1.CopyComponent(name);
  }

  private void RemoveComponents()
  {
    foreach (string name in this.componentNames)
      Module1.RemoveComponent(name);
  }

  /// <summary>
  /// Registers the components on this machine. UnregisterComponents() unregisters them.
  /// </summary>
  private void RegisterComponents()
  {
    foreach (string name in this.componentNames)
      Module1.RegisterComponent(name);
  }

  private void UnregisterComponents()
  {
    foreach (string name in this.componentNames)
      Module1.UnregisterComponent(name);
  }

  /// <summary>
  /// Installs the components on the server under the given logon. A null login stands for the
  /// default server logon. UninstallFromServer uninstalls them.
  /// </summary>
  private void InstallOnServer(string server, string login, string password)
  {
    foreach (string name in this.componentNames)
      Module1.InstallComponent(name, server, login, password);
  }

  private void UninstallFromServer(string server, string login, string password)
  {
    foreach (string name in this.componentNames)
      Module1.UninstallComponent(name, server, login, password);
  }

  /// <summary>
  /// Install and uninstall on the server of the host's settings under the default server logon.
  /// </summary>
  private void InstallOnDefaultServer()
  {
    this.InstallOnServer(LogInstaller.GetDefaultServer(), null, null);
  }

  private void UninstallFromDefaultServer()
  {
    this.UninstallFromServer(LogInstaller.GetDefaultServer(), null, null);
  }

  /// <summary>
  /// Throws a5m with the host's error message when the host gave no server.
  /// </summary>
  private static string GetDefaultServer()
  {
    EngineHost.ConnectionSettings settings = EngineHost.GetSettings();
    if (settings == null || string.IsNullOrEmpty(settings.Server))
      throw new a5m(EngineHost.GetErrorMessage());
    return settings.Server;
  }

  public void Reset()
  {
  }

  /// <summary>
  /// Only the disposing path disposes the cursor.
  /// </summary>
  protected void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      this.cursor.Dispose();
    }
  }

  public void Dispose()
  {
    this.DisposeCore(true);
    System.GC.SuppressFinalize(this);
  }

  private a95 context;
  private readonly NativeCursor cursor;
  private string[] componentNames;
}
