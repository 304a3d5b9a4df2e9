// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.TX.Properties.
using System.Collections.Generic;

namespace ZalsaNia.Kernel.TX.Properties
{
  public class Property
  {
    public Property( object inValue )
    {
      Value = inValue;
    }

    public object Value { get; }
  }

  public class PropertyList : List<Property>
  {
  }
}
