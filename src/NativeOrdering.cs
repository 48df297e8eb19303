/// <summary>
/// Copy has an empty body, so target is left unchanged.
/// </summary>
internal struct NativeOrdering
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Copy(NativeOrdering* target, NativeOrdering* source)
  {
  }
}
