/// <summary>
/// Sets the host up, as a host would, before any test touches LogEngine: the settings, an error
/// message and a Message handler that collects what it gets.
/// </summary>
public sealed class EngineFixture
{
  public EngineFixture()
  {
    this.Settings = new EngineHost.ConnectionSettings();
    this.Settings.Server = "alpha";
    EngineHost.Initialize(this.Settings);
    EngineHost.SetErrorMessage("No server is set.");
    EngineHost.Message += new EngineHost.MessageHandler(this.Collect);
    this.InitializedBeforeStart = EngineHost.IsInitialized;
  }

  public EngineHost.ConnectionSettings Settings;
  public bool InitializedBeforeStart;
  public System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

  private void Collect(ViewMode mode, string message)
  {
    this.Messages.Add(mode + ": " + message);
  }
}

[Xunit.CollectionDefinition("Engine")]
public sealed class EngineCollection : Xunit.ICollectionFixture<EngineFixture>
{
}
