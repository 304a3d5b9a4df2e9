// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.SheetMetal.Documents.
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;

namespace ZalsaNia.Cad.Design.DB.SheetMetal.Documents
{
  public class UnfoldingDocument : Document
  {
    public void AdjustMaterialManagement( bool inFlag )
    {
    }
  }
}
