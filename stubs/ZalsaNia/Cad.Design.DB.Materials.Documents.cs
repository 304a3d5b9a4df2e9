// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Materials.Documents.
using ZalsaNia.Kernel.DB.Documents;

namespace ZalsaNia.Cad.Design.DB.Materials.Documents
{
  public class CoatingDocument : Document
  {
  }

  public class FinishingDocument : Document
  {
  }

  public class MaterialDocument : Document
  {
  }
}
