// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Materials.
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Materials
{
  public class MaterialManagementOperation : Operation
  {
    public MaterialManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public MaterialDocument MaterialDocument { get; set; }

    public CoatingDocument CoatingDocument { get; set; }

    public FinishingDocument FinishingDocument { get; set; }

    public bool IsMaterialDerived { get; set; }

    public bool IsCoatingDerived { get; set; }

    public bool IsFinishingDerived { get; set; }
  }
}
