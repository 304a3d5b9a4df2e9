// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Functions.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Functions;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Functions
{
  public class FunctionInheritingOperation : Operation
  {
    public FunctionInheritingOperation(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public NodeEntity Occurrence { get; set; }

    public void SetFunctionsToCopy(EntityList inFunctions)
    {
      throw new NotImplementedException();
    }

    public void Create()
    {
      throw new NotImplementedException();
    }

    public IEnumerable<ProvidedFunctionPublishingsFolderEntity> InheritedProvidedFunctions { get; set; }

    public IEnumerable<FunctionPublishingsFolderEntity> ChildrenFunctionPublishingsFolders { get; set; }
  }
}
