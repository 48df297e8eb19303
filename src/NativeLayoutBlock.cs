/*
 * A 28-byte struct holding a 36-byte Header. Header.FixLayout passes its address as ayk* to
 * Module1.fix, the same call NativeColumnData.FixLayout makes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeLayoutBlock
{
  [StructLayout(LayoutKind.Sequential, Size = 36)]
  [System.CLSCompliant(false)]
  public struct Header
  {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void FixLayout(NativeLayoutBlock.Header* instance)
    {
      Module1.fix((ayk*) instance);
    }
  }
}
