// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Families.Drivers;
using ZalsaNia.Kernel.DB.Families.Parameters;

namespace ZalsaNia.Kernel.DB.Families
{
  public class InstanceMaker
  {
    public string Code => ( SmartCode as BasicSmartCode )?.Code;

    public InstanceDriverValueList DriverValues { get; set; }

    public SmartFamily SmartFamily { get; set; }

    public SmartCode SmartCode { get; set; }

    /// <summary>
    /// The instance document of the maker's family.
    /// </summary>
    public Document MakePublicOrPrivateInstanceDocument( bool inFlag, AssemblyDocument inDocument )
    {
      return ( SmartFamily as DependenceBasicSmartFamily )?.Family?.InstanceDocument;
    }

    public void UpdateSignature()
    {
    }
  }
}
