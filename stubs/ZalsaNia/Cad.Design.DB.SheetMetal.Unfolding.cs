// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.SheetMetal.Unfolding.
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Cad.Design.DB.SheetMetal.Documents;
using ZalsaNia.Kernel.DB.D3.Shapes;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Families;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.SheetMetal.Unfolding
{
  public class IncludePartToUnfoldOperation : Operation
  {
    public IncludePartToUnfoldOperation( UnfoldingDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static ZalsaNia.Kernel.SX.Collections.Generic.List<ShapeEntity> GetAllSheetMetalShapesInRepresentation( RepresentationEntity inRepresentation )
    {
      return null;
    }

    public Document DefinitionDocument { get; set; }

    public RepresentationEntity Representation { get; set; }

    public ShapeEntity Shape { get; set; }

    public void SetInstanceMaker()
    {
    }

    public InstanceMaker InstanceMaker { get; set; }

    public void CreateAsFirstOperationInModelingStage()
    {
      Create();
    }

    public bool NeedsExecuting { get; set; }
  }
}
