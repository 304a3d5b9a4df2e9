// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Operations.
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Kernel.DB.Operations
{
  /// <summary>
  /// An operation of a document: <see cref="Create()"/> files it in the document's operations.
  /// </summary>
  public class Operation : Element
  {
    public Operation( Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsCreated { get; private set; }

    /// <summary>
    /// The entity that the operation makes; its parent is the operation.
    /// </summary>
    public Entity ChildEntity
    {
      get
      {
        return childEntity;
      }
      set
      {
        childEntity = value;
        if ( value != null )
        {
          value.Parent = this;
        }
      }
    }

    public void Create()
    {
      IsCreated = true;
      OwnerDocument.LocalOperations.Add( this );
    }

    public void Create( Operation inStage )
    {
      Create();
    }

    private Entity childEntity;
  }
}
