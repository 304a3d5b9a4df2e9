// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.GR.Selections.

namespace ZalsaNia.Kernel.GR.Selections
{
  public class SelectionsEventArgs
  {
  }

  public delegate void SelectionsEventHandler( object inSender, SelectionsEventArgs inE );
}
