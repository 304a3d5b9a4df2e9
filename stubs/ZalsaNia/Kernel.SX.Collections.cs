// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.SX.Collections.

namespace ZalsaNia.Kernel.SX.Collections
{
  public class IntList : System.Collections.Generic.List<int>
  {
  }
}
