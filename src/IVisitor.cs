/// <summary>
/// Visitor contract with one Visit overload per node kind, each returning an untyped object.
/// </summary>
public interface IVisitor
{
    object Visit(SourceNode node);
    object Visit(ElementNode node);
    object Visit(ReferenceNode node);
}
