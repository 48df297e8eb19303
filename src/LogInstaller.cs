using System.Runtime.InteropServices;

public sealed partial class LogInstaller : System.IDisposable
{
  /// <summary>
  /// Runs the same steps, in the same order, as InstallComponents: e, c, i.
  /// </summary>
  [System.Obsolete("SelsaRen.Log.InstallComponents() has been deprecated. Use InstallComponentsWithDefaultServerLogon() or InstallComponentsWithServerLogon() instead.")]
  public void InstallComponentsLegacy()
  {
    this.e();
    this.c();
    this.i();
  }

  /// <summary>
  /// Runs the same steps, in the same order, as UninstallComponents: f, b, d.
  /// </summary>
  [System.Obsolete("SelsaRen.Log.UninstallComponents() has been deprecated. Use UninstallComponentsWithDefaultServerLogon() or UninstallComponentsWithServerLogon() instead.")]
  public void UninstallComponentsLegacy()
  {
    this.f();
    this.b();
    this.d();
  }

  public void InstallComponents()
  {
    this.e();
    this.c();
    this.i();
  }

  public void UninstallComponents()
  {
    this.f();
    this.b();
    this.d();
  }

  /// <summary>
  /// Same as InstallComponents, except that the last step, i, is replaced by c(server, login,
  /// password).
  /// </summary>
  public void InstallWithLogon(string server, string login, string password)
  {
    this.e();
    this.c();
    this.c(server, login, password);
  }

  /// <summary>
  /// Same as UninstallComponents, except that the first step, f, is replaced by a(server, login,
  /// password).
  /// </summary>
  public void UninstallWithLogon(string server, string login, string password)
  {
    this.a(server, login, password);
    this.b();
    this.d();
  }

  internal LogInstaller(a95 context)
  {
    this.context = context;
    this.cursor = new NativeCursor();
    this.componentNames = new string[] { "SelsaRen.Log" };
  }

  /// <summary>
  /// Copies the components to this machine. d() removes them.
  /// </summary>
  private void e()
  {
    foreach (string name in this.componentNames)
      Module1.CopyComponent(name);
  }

  private void d()
  {
    foreach (string name in this.componentNames)
      Module1.RemoveComponent(name);
  }

  /// <summary>
  /// Registers the components on this machine. b() unregisters them.
  /// </summary>
  private void c()
  {
    foreach (string name in this.componentNames)
      Module1.RegisterComponent(name);
  }

  private void b()
  {
    foreach (string name in this.componentNames)
      Module1.UnregisterComponent(name);
  }

  /// <summary>
  /// Installs the components on the server under the given logon. A null login stands for the
  /// default server logon. a(server, login, password) uninstalls them.
  /// </summary>
  private void c(string server, string login, string password)
  {
    foreach (string name in this.componentNames)
      Module1.InstallComponent(name, server, login, password);
  }

  private void a(string server, string login, string password)
  {
    foreach (string name in this.componentNames)
      Module1.UninstallComponent(name, server, login, password);
  }

  /// <summary>
  /// i() installs and f() uninstalls on the server of the host's settings under the default server
  /// logon.
  /// </summary>
  private void i()
  {
    this.c(LogInstaller.GetDefaultServer(), (string) null, (string) null);
  }

  private void f()
  {
    this.a(LogInstaller.GetDefaultServer(), (string) null, (string) null);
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
    System.GC.SuppressFinalize((object) this);
  }

  private a95 context;
  private readonly NativeCursor cursor;
  private string[] componentNames;
}
