// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Collisions.
using System;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Collisions
{
  public class CollisionsFolderEntity : Entity
  {
    public CollisionsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static CollisionsFolderEntity GetFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static CollisionsFolderEntity GetOrCreateFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }
  }

  public class CollisionsManagementOperation : Operation
  {
    public CollisionsManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static CollisionsManagementOperation GetManagement(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static CollisionsManagementOperation GetOrCreateManagement(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public RepresentationEntity Representation { get; set; }

    public bool FindsIntersections { get; set; }

    public bool ExcludesThreadingTapping { get; set; }

    public bool IsRefreshAuto { get; set; }

    public bool ChecksMechanisms { get; set; }
  }
}
