// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.

namespace ZalsaNia.Kernel.DB
{
  public class BooleanListInElement : System.Collections.Generic.List<bool>
  {
    public BooleanListInElement( object inOwner )
    {
    }
  }
}
