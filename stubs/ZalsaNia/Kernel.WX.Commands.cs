// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.WX.Commands.
namespace ZalsaNia.Kernel.WX.Commands
{
  public class Command
  {
  }
}
