// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Representations.
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Representations
{
  public class RepresentationConstituentEntity : Entity
  {
    public RepresentationConstituentEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public Entity Source { get; set; }
  }

  public class RepresentationEntity : Entity
  {
    public RepresentationEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public void CheckIsContentsActivated()
    {
    }

    /// <summary>
    /// Setting it true makes this its document's current representation.
    /// </summary>
    public bool IsCurrent
    {
      get
      {
        return ( Document as DesignDocument )?.CurrentRepresentationEntity == this;
      }
      set
      {
        if ( value && Document is DesignDocument lDocument )
        {
          lDocument.CurrentRepresentationEntity = this;
        }
      }
    }

    public IEnumerable<RepresentationConstituentEntity> DeepRepresentationConstituents => DeepEntities.OfType<RepresentationConstituentEntity>();

    public void AddRepresentationConstituent( Entity inConstituent )
    {
      AddEntity( new RepresentationConstituentEntity( Document, 0 ) { Source = inConstituent } );
    }

    public RepresentationConstituentEntity SearchRepresentationConstituent( Entity inConstituent )
    {
      return DeepRepresentationConstituents.FirstOrDefault( c => c.Source == inConstituent );
    }

    public Document Document => OwnerDocument;
  }

  public class RepresentationsFolderEntity : Entity
  {
    public RepresentationsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class UserRepresentationEntity : RepresentationEntity
  {
    public UserRepresentationEntity( ZalsaNia.Cad.Design.DB.Documents.DesignDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
