// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.RigidGroups.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.RigidGroups
{
  public class RigidGroupDefinitionEntity : Entity
  {
    public RigidGroupDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public bool IsInvalidWhenEmpty { get; set; }

    public void RemoveTargetFromOtherRigidGroups(Entity inTarget)
    {
      throw new NotImplementedException();
    }

    public void SetTargets(EntityList inTargets)
    {
      throw new NotImplementedException();
    }

    public void GetTargets(bool inFlag, EntityList ioTargets)
    {
      throw new NotImplementedException();
    }

    public void AddTarget(Entity inTarget)
    {
      throw new NotImplementedException();
    }

    public void RemoveTarget(Entity inTarget)
    {
      throw new NotImplementedException();
    }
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

    public void AddRigidGroup(RigidGroupDefinitionEntity inRigidGroup)
    {
      throw new NotImplementedException();
    }
  }
}
