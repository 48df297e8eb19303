/// <summary>
/// A key of the reader's cache.
/// </summary>
internal sealed class CacheKey
{
}

/// <summary>
/// A row that the reader hands to RowBatchRead.
/// </summary>
public sealed class apt
{
}

/// <summary>
/// The writer that LogEngine.CreateWriter hands out.
/// </summary>
public sealed class bpb
{
  internal bpb(a95 context)
  {
    this.context = context;
  }

  private a95 context;
}
