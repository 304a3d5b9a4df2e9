// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.
using System;
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB
{
  public class AssemblyEntity : Entity
  {
    public AssemblyEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsOccurrence { get; set; }
  }

  public class NodeEntity : Entity
  {
    public NodeEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public Entity SearchPublishingImage(Entity inPublishing)
    {
      throw new NotImplementedException();
  
  }

    public string OccurrenceBomIndex { get; set; }

    public IEnumerable<ZalsaNia.Kernel.DB.Properties.PropertyWithDefinition> OccurrenceProperties { get; set; }

    public Document Document { get; set; }
  }

  public class PartEntity : Entity
  {
    public PartEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsOccurrence { get; set; }

    public bool IsDefinitionOccurrence { get; set; }
  }
}
