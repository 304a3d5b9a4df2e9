// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.SX.Protection, its licence
// manager. It stands for the licence service and always refuses.
using System;
using ZalsaNia.Kernel.TX.Documents;

namespace ZalsaNia.Kernel.SX.Protection
{
  public static class LicenseManager
  {
    /// <summary>
    /// Refuses every module, or set of modules: no licence is to be had here.
    /// </summary>
    public static void CheckIsValid( LicenseModule inModule )
    {
      throw new UnauthorizedAccessException( "No valid licence for " + inModule + "." );
    }

    public static void CheckIsValid( TXProductModule inModule )
    {
      throw new UnauthorizedAccessException( "No valid licence for " + inModule + "." );
    }
  }

  /// <summary>
  /// Licence modules; a set of them is one value.
  /// </summary>
  [Flags]
  public enum LicenseModule
  {
    SheetMetal = 1,
    Flexibles = 2,
    Mechanisms = 4,
    Kinematics = 8
  }
}
