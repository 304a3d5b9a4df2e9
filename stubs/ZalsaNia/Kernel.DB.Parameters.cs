// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Parameters.
using ZalsaNia.Kernel.TX.Units;

namespace ZalsaNia.Kernel.DB.Parameters
{
  public class ParameterEntity : ZalsaNia.Kernel.DB.Entities.Entity
  {
    public ParameterEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class SmartReal
  {
    public SmartReal( double inValue )
    {
      Value = inValue;
    }

    public double Value { get; }
  }

  public class SmartRealHandle
  {
    public SmartRealHandle( object inOwner, UnitType inUnit, SmartReal inValue )
    {
      SmartObject = inValue;
    }

    public SmartReal SmartObject { get; }
  }

  public class SmartRealHandleListInElement : System.Collections.Generic.List<SmartRealHandle>
  {
    public SmartRealHandleListInElement( object inOwner )
    {
    }
  }
}
