// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.
using System;
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB
{
  public class AssemblyEntity : NodeEntity
  {
    public AssemblyEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsOccurrence => OccurrenceInfo != null;
  }

  /// <summary>
  /// A node of an assembly's tree; an occurrence when it has occurrence information.
  /// </summary>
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

    public Document Document => OwnerDocument;
  }

  public class PartEntity : NodeEntity
  {
    public PartEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsOccurrence => OccurrenceInfo != null;

    public bool IsDefinitionOccurrence { get; set; }
  }
}
