// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.Documents.
using System;
using ZalsaNia.Cad.Design.DB.Documents;

namespace ZalsaNia.Kernel.DB.Families.Documents
{
  public class FamilyDocument : ZalsaNia.Kernel.DB.Documents.Document
  {
    public ZalsaNia.Kernel.DB.Families.Drivers.InstanceDriverValueList MakeDefaultDriverValues(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }
  }
}
