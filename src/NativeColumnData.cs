/*
 * A 36-byte struct whose FixLayout passes its own address, as ayk*, to Module1.fix.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeColumnData
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void FixLayout(NativeColumnData* instance)
  {
    Module1.fix((ayk*) instance);
  }
}
