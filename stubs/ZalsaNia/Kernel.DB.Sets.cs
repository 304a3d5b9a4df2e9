// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Sets.

namespace ZalsaNia.Kernel.DB.Sets
{
  public class SetDefinitionEntity : ZalsaNia.Kernel.DB.Entities.Entity
  {
    public SetDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
