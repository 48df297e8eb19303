/// <summary>
/// The node kinds that an IVisitor visits.
/// </summary>
public sealed class SourceNode
{
}

public sealed class ElementNode
{
}

public sealed class ReferenceNode
{
}
