// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Modifications.
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.SheetMetal.Documents;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Modifications
{
  public class ModificationsManagementOperation : Operation
  {
    public ModificationsManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static void CreateOrUpdateModificationsManagementOperationInInclusionDocument( PartDocument inPart, UnfoldingDocument inUnfolding )
    {
    }
  }
}
