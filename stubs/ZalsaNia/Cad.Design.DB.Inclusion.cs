// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Inclusion.
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Families;
using ZalsaNia.Kernel.DB.Families.Documents;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Inclusion
{
  public class InclusionOperation : Operation
  {
    public InclusionOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public Document DefinitionDocument => Occurrence.OccurrenceInfo.DefinitionDocument;

    public Entity Occurrence => ChildEntity;

    public InstanceMaker InstanceMaker { get; set; }

    public DesignDocument Document => (DesignDocument) OwnerDocument;

    public FamilyDocument FamilyDocument { get; set; }

    public bool IsAlive { get; set; }

    public AssemblyEntity AssemblyOccurrence => Occurrence as AssemblyEntity;

    public void TransformInclusionPosition( Transform3D inTransform, bool inFlag )
    {
    }

    public void Redirect( DesignDocument inDefinition )
    {
    }

    public void Redirect( DesignDocument inDefinition, InstanceMaker inMaker )
    {
    }
  }
}
