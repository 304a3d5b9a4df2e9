// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Collisions.
using System.Linq;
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

    /// <summary>
    /// The document's collisions folder, or null.
    /// </summary>
    public static CollisionsFolderEntity GetFolder( AssemblyDocument inDocument )
    {
      return inDocument.Elements.OfType<CollisionsFolderEntity>().FirstOrDefault();
    }

    public static CollisionsFolderEntity GetOrCreateFolder( AssemblyDocument inDocument )
    {
      return GetFolder( inDocument ) ?? new CollisionsFolderEntity( inDocument, 0 );
    }
  }

  public class CollisionsManagementOperation : Operation
  {
    public CollisionsManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// The document's collisions management, or null.
    /// </summary>
    public static CollisionsManagementOperation GetManagement( AssemblyDocument inDocument )
    {
      return inDocument.LocalOperations.OfType<CollisionsManagementOperation>().FirstOrDefault();
    }

    /// <summary>
    /// The existing management, or a new one created and filed in the document.
    /// </summary>
    public static CollisionsManagementOperation GetOrCreateManagement( AssemblyDocument inDocument )
    {
      CollisionsManagementOperation lManagement = GetManagement( inDocument );
      if ( lManagement == null )
      {
        lManagement = new CollisionsManagementOperation( inDocument, 0 );
        lManagement.Create();
      }
      return lManagement;
    }

    public RepresentationEntity Representation { get; set; }

    public bool FindsIntersections { get; set; }

    public bool ExcludesThreadingTapping { get; set; }

    public bool IsRefreshAuto { get; set; }

    public bool ChecksMechanisms { get; set; }
  }
}
