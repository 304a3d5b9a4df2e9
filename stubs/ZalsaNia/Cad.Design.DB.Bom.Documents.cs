// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Bom.Documents.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Bom.Documents
{
  public class BomDocument : Document
  {
    public BomDefinitionEntity BomDefinitionEntity { get; set; }

    public BomEntity BomEntity { get; set; }

    public IEnumerable<Operation> LocalOperations { get; set; }

    public RootEntity RootEntity { get; set; }

    public System.Globalization.CultureInfo CurrentCulture { get; set; }

    public BomCreation MakeBomCreationIfNeeded()
    {
      throw new NotImplementedException();
    }

    public Operation DefinitionStageOperation { get; set; }
  }
}
