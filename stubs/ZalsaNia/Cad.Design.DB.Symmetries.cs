// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Symmetries.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Symmetries
{
  public class PlaneSymmetryEntity : SymmetryEntity
  {
    public PlaneSymmetryEntity(DesignDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public SmartPlane Plane { get; set; }
  }

  public class RevolutionSymmetryEntity : SymmetryEntity
  {
    public RevolutionSymmetryEntity(DesignDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public SmartAxis Axis { get; set; }
  }

  public class SymmetriesFolderEntity : Entity
  {
    public SymmetriesFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static bool IsSymmetrical(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static SymmetriesFolderEntity GetFolder(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static SymmetriesFolderEntity GetOrCreateFolder(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public IEnumerable<Entity> DeepEntities { get; set; }

    public void AddEntity(SymmetryEntity inSymmetry)
    {
      throw new NotImplementedException();
    }
  }

  public class SymmetryCreation : Operation
  {
    public SymmetryCreation(DesignDocument inDocument, int inFlags, SymmetryEntity inSymmetry) : base( inDocument, inFlags )
    {
    }

    public void Create()
    {
      throw new NotImplementedException();
    }
  }

  public class SymmetryEntity : Entity
  {
    public SymmetryEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
