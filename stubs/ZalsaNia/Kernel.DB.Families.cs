// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.
using System;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Families.Drivers;
using ZalsaNia.Kernel.DB.Families.Parameters;

namespace ZalsaNia.Kernel.DB.Families
{
  public class InstanceMaker
  {
    public string Code { get; set; }

    public InstanceDriverValueList DriverValues { get; set; }

    public SmartFamily SmartFamily { get; set; }

    public SmartCode SmartCode { get; set; }

    public Document MakePublicOrPrivateInstanceDocument(bool inFlag, AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public void UpdateSignature()
    {
      throw new NotImplementedException();
    }
  }
}
