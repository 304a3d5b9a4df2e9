// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Representations.
using System;
using System.Collections.Generic;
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
      throw new NotImplementedException();
  
  }

    public bool IsCurrent { get; set; }

    public IEnumerable<RepresentationConstituentEntity> DeepRepresentationConstituents { get; set; }

    public void AddRepresentationConstituent(Entity inConstituent)
    {
      throw new NotImplementedException();
    }

    public RepresentationConstituentEntity SearchRepresentationConstituent(Entity inConstituent)
    {
      throw new NotImplementedException();
    }

    public Document Document { get; set; }
  }

  public class RepresentationsFolderEntity : Entity
  {
    public RepresentationsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public void AddEntity(Entity inEntity)
    {
      throw new NotImplementedException();
  
  }
  }

  public class UserRepresentationEntity : RepresentationEntity
  {
    public UserRepresentationEntity(ZalsaNia.Cad.Design.DB.Documents.DesignDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
  
  }
  }
}
