// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.D3.Shapes.

namespace ZalsaNia.Kernel.DB.D3.Shapes
{
  public class ShapeEntity : ZalsaNia.Kernel.DB.Entities.Entity
  {
    public ShapeEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
