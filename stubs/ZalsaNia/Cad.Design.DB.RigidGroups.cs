// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.RigidGroups.
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.RigidGroups
{
  public class RigidGroupDefinitionEntity : Entity
  {
    public RigidGroupDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsInvalidWhenEmpty { get; set; }

    public void RemoveTargetFromOtherRigidGroups( Entity inTarget )
    {
    }

    /// <summary>
    /// The group's constituents become the given entities, in their order.
    /// </summary>
    public void SetTargets( EntityList inTargets )
    {
      targets.Clear();
      targets.AddRange( inTargets );
    }

    /// <summary>
    /// Appends the group's constituents, in order, to the list.
    /// </summary>
    public void GetTargets( bool inFlag, EntityList ioTargets )
    {
      foreach ( Entity lTarget in targets )
      {
        ioTargets.Add( lTarget );
      }
    }

    public void AddTarget( Entity inTarget )
    {
    }

    public void RemoveTarget( Entity inTarget )
    {
    }

    private readonly List<Entity> targets = new List<Entity>();
  }

  public class RigidGroupsFolderEntity : Entity
  {
    public RigidGroupsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class RigidGroupsManagementOperation : Operation
  {
    public RigidGroupsManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// Files the rigid group in its assembly's rigid groups folder.
    /// </summary>
    public void AddRigidGroup( RigidGroupDefinitionEntity inRigidGroup )
    {
      ( (AssemblyDocument) OwnerDocument ).RigidGroupsFolderEntity.AddEntity( inRigidGroup );
    }
  }
}
