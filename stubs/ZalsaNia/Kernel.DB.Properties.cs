// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Properties.

namespace ZalsaNia.Kernel.DB.Properties
{
  public class PropertyWithDefinition
  {
    public ZalsaNia.Kernel.SX.Gun Id { get; set; }

    public ZalsaNia.Kernel.TX.Properties.Property Value { get; set; }
  }
}
