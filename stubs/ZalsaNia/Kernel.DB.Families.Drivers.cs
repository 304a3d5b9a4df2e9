// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.Drivers.

namespace ZalsaNia.Kernel.DB.Families.Drivers
{
  public class BasisInstanceDriverValue : InstanceDriverValue
  {
    public ZalsaNia.Kernel.DB.SmartObjects.SmartObject DriverValue { get; set; }

    public string DriverName { get; set; }
  }

  public class InstanceDriverValue
  {
  }

  public class InstanceDriverValueList : System.Collections.Generic.List<InstanceDriverValue>
  {
    public InstanceDriverValue Search( string inDriverName )
    {
      return null;
    }

    public bool IsEmpty => Count == 0;
  }
}
