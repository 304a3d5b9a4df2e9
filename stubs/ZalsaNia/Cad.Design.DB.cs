// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.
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

    /// <summary>
    /// The occurrence's image of a publishing of its definition document, the same each time;
    /// null for an entity of another document.
    /// </summary>
    public Entity SearchPublishingImage( Entity inPublishing )
    {
      if ( inPublishing.OwnerDocument != OccurrenceInfo?.DefinitionDocument )
      {
        return null;
      }
      if ( !publishingImages.TryGetValue( inPublishing, out Entity lImage ) )
      {
        lImage = new Entity( Document, 0 ) { Name = inPublishing.Name };
        publishingImages.Add( inPublishing, lImage );
      }
      return lImage;
    }

    public string OccurrenceBomIndex { get; set; }

    public IEnumerable<ZalsaNia.Kernel.DB.Properties.PropertyWithDefinition> OccurrenceProperties { get; set; } = new ZalsaNia.Kernel.DB.Properties.PropertyWithDefinition[ 0 ];

    public Document Document => OwnerDocument;

    private readonly Dictionary<Entity, Entity> publishingImages = new Dictionary<Entity, Entity>();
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
