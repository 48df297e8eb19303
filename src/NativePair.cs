/// <summary>
/// Copy has an empty body, so target is left unchanged.
/// </summary>
internal struct NativePair
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Copy(NativePair* target, NativePair* source)
  {
  }
}
