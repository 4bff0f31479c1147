 /*
  * Bit flags for flash state; 6 and 24 each span two bits.
  */
 using System;

namespace ExifLib
{
  [Flags]
  public enum ExifFlash
  {
    No = 0,
    Fired = 1,
    StrobeReturnLightDetected = 6,
    On = 8,
    Off = 16,
    Auto = 24,
    FlashFunctionPresent = 32,
    RedEyeReduction = 64
  }
}
