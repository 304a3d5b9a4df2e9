// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.WX.Controls.
namespace ZalsaNia.Kernel.WX.Controls
{
  public class Label : System.Windows.Forms.Label
  {
  }
}
