// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Functions.
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Functions;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Functions
{
  public class FunctionInheritingOperation : Operation
  {
    public FunctionInheritingOperation( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public NodeEntity Occurrence { get; set; }

    public void SetFunctionsToCopy( EntityList inFunctions )
    {
      functionsToCopy = inFunctions;
    }

    /// <summary>
    /// Makes one function publishings folder in the assembly for each inherited function, then
    /// files the operation.
    /// </summary>
    public new void Create()
    {
      foreach ( ProvidedFunctionPublishingsFolderEntity lFunction in InheritedProvidedFunctions )
      {
        childrenFolders.Add( new FunctionPublishingsFolderEntity( OwnerDocument, 0 ) { Name = lFunction.Name, Parent = this } );
      }
      base.Create();
    }

    /// <summary>
    /// The provided-function folders among the functions to copy.
    /// </summary>
    public IEnumerable<ProvidedFunctionPublishingsFolderEntity> InheritedProvidedFunctions => functionsToCopy.OfType<ProvidedFunctionPublishingsFolderEntity>();

    public IEnumerable<FunctionPublishingsFolderEntity> ChildrenFunctionPublishingsFolders => childrenFolders;

    private EntityList functionsToCopy = new EntityList();

    private readonly List<FunctionPublishingsFolderEntity> childrenFolders = new List<FunctionPublishingsFolderEntity>();
  }
}
