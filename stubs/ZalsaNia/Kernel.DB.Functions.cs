// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Functions.

namespace ZalsaNia.Kernel.DB.Functions
{
  public class FunctionPublishingsFolderEntity : ZalsaNia.Kernel.DB.Entities.Entity
  {
    public FunctionPublishingsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class ProvidedFunctionPublishingsFolderEntity : ZalsaNia.Kernel.DB.Entities.Entity
  {
    public ProvidedFunctionPublishingsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
