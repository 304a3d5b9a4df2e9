// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Symmetries.
using System.Linq;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Symmetries
{
  public class PlaneSymmetryEntity : SymmetryEntity
  {
    public PlaneSymmetryEntity( DesignDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartPlane Plane { get; set; }
  }

  public class RevolutionSymmetryEntity : SymmetryEntity
  {
    public RevolutionSymmetryEntity( DesignDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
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

    /// <summary>
    /// Whether the document's folder holds a symmetry; false without a folder or a document.
    /// </summary>
    public static bool IsSymmetrical( DesignDocument inDocument )
    {
      SymmetriesFolderEntity lFolder = GetFolder( inDocument );
      return lFolder != null && lFolder.DeepEntities.OfType<SymmetryEntity>().Any();
    }

    /// <summary>
    /// The document's symmetries folder, or null (also for a null document).
    /// </summary>
    public static SymmetriesFolderEntity GetFolder( DesignDocument inDocument )
    {
      return inDocument?.Elements.OfType<SymmetriesFolderEntity>().FirstOrDefault();
    }

    public static SymmetriesFolderEntity GetOrCreateFolder( DesignDocument inDocument )
    {
      return GetFolder( inDocument ) ?? new SymmetriesFolderEntity( inDocument, 0 );
    }
  }

  public class SymmetryCreation : Operation
  {
    /// <summary>
    /// The symmetry is the operation's child entity; <see cref="Operation.Create()"/> records it.
    /// </summary>
    public SymmetryCreation( DesignDocument inDocument, int inFlags, SymmetryEntity inSymmetry )
      : base( inDocument, inFlags )
    {
      ChildEntity = inSymmetry;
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
