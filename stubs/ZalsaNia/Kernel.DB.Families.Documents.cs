// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.Documents.
using ZalsaNia.Cad.Design.DB.Documents;

namespace ZalsaNia.Kernel.DB.Families.Documents
{
  public class FamilyDocument : ZalsaNia.Kernel.DB.Documents.Document
  {
    /// <summary>
    /// A copy of the family's drivers with their default values, which the caller may overwrite.
    /// </summary>
    public ZalsaNia.Kernel.DB.Families.Drivers.InstanceDriverValueList MakeDefaultDriverValues( AssemblyDocument inDocument )
    {
      ZalsaNia.Kernel.DB.Families.Drivers.InstanceDriverValueList lValues = new ZalsaNia.Kernel.DB.Families.Drivers.InstanceDriverValueList();
      foreach ( ZalsaNia.Kernel.DB.Families.Drivers.BasisInstanceDriverValue lDriver in Drivers )
      {
        lValues.Add( new ZalsaNia.Kernel.DB.Families.Drivers.BasisInstanceDriverValue { DriverName = lDriver.DriverName, DriverValue = lDriver.DriverValue } );
      }
      return lValues;
    }

    /// <summary>
    /// For the CAD program's side: the family's drivers with their default values.
    /// </summary>
    public System.Collections.Generic.List<ZalsaNia.Kernel.DB.Families.Drivers.BasisInstanceDriverValue> Drivers { get; } = new System.Collections.Generic.List<ZalsaNia.Kernel.DB.Families.Drivers.BasisInstanceDriverValue>();

    /// <summary>
    /// For the CAD program's side: the document that the family's instances give.
    /// </summary>
    public DesignDocument InstanceDocument { get; set; }
  }
}
