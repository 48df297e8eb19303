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
