// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.TX.Units.

namespace ZalsaNia.Kernel.TX.Units
{
  public enum UnitType
  {
    Duration,
    Angle,
    Length
  }
}
