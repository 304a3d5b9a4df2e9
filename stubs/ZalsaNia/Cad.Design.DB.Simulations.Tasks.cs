// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Tasks.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Forces;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Kernel.DB;
using ZalsaNia.Kernel.DB.D3.Frames;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Parameters;

namespace ZalsaNia.Cad.Design.DB.Simulations.Tasks
{
  public class ForceDriving
  {
    public ForceDriving(object inOwner, ForceDefinitionEntity inForce)
    {
    }

    public ForceDefinitionEntity Force { get; set; }

    public SmartRealHandleListInElement ValueHandles { get; set; }
  }

  public enum ForceDrivingInterpolationType
  {
    None,
    Hermite
  }

  public class ForceDrivingListInElement : System.Collections.Generic.List<ForceDriving>
  {
    public ForceDrivingListInElement(object inOwner)
    {
    }
  }

  public class ForcesDrivingTaskDefinitionEntity : TaskDefinitionEntity
  {
    public ForcesDrivingTaskDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public ForceDrivingInterpolationType InterpolationType { get; set; }

    public SmartRealHandleListInElement TimeHandles { get; set; }

    public ForceDrivingListInElement Drivings { get; set; }

    public Document Document { get; set; }
  }

  public class GripChangeTaskDefinitionEntity : TaskDefinitionEntity
  {
    public GripChangeTaskDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public bool IsGripping { get; set; }

    public RigidGroupDefinitionEntity GrippingRigidGroup { get; set; }

    public void GetGrippedRigidGroups(EntityList ioRigidGroups)
    {
      throw new NotImplementedException();
    }

    public void SetGrippedRigidGroups(EntityList inRigidGroups)
    {
      throw new NotImplementedException();
    }
  }

  public class JointDriving
  {
    public JointDriving(object inOwner, JointDefinitionEntity inJoint)
    {
    }

    public JointDefinitionEntity Joint { get; set; }

    public SmartRealHandleListInElement DrivingValueHandles { get; set; }
  }

  public enum JointDrivingInterpolationType
  {
    None,
    Linear,
    Hermite
  }

  public class JointDrivingListInElement : System.Collections.Generic.List<JointDriving>
  {
    public JointDrivingListInElement(object inOwner)
    {
    }
  }

  public enum JointDrivingType
  {
    Direct,
    Conjoint
  }

  public class JointsDrivingTaskDefinitionEntity : TaskDefinitionEntity
  {
    public JointsDrivingTaskDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public JointDrivingType DrivingType { get; set; }

    public JointDrivingInterpolationType InterpolationType { get; set; }

    public SmartRealHandleListInElement TimeHandles { get; set; }

    public JointDrivingListInElement Drivings { get; set; }

    public Document Document { get; set; }
  }

  public class RigidGroupDrivingTaskDefinitionEntity : TaskDefinitionEntity
  {
    public RigidGroupDrivingTaskDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public RigidGroupDrivingType DrivingType { get; set; }

    public RigidGroupDefinitionEntity RigidGroup { get; set; }

    public SmartFrame DrivingFrame { get; set; }

    public SmartRealHandleListInElement TimeHandles { get; set; }

    public SmartRealHandleListInElement RotationXHandles { get; set; }

    public SmartRealHandleListInElement RotationYHandles { get; set; }

    public SmartRealHandleListInElement RotationZHandles { get; set; }

    public SmartRealHandleListInElement TranslationXHandles { get; set; }

    public SmartRealHandleListInElement TranslationYHandles { get; set; }

    public SmartRealHandleListInElement TranslationZHandles { get; set; }

    public BooleanListInElement IsCirculars { get; set; }

    public Document Document { get; set; }
  }

  public enum RigidGroupDrivingType
  {
    Direct,
    Conjoint,
    Conveyer
  }

  public class TaskDefinitionEntity : Entity
  {
    public TaskDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class TasksFolderEntity : Entity
  {
    public TasksFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static TasksFolderEntity GetFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public IEnumerable<Entity> DeepEntities { get; set; }
  }

  public class VisibilityChangeTaskDefinitionEntity : TaskDefinitionEntity
  {
    public VisibilityChangeTaskDefinitionEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public bool IsHiding { get; set; }

    public void GetRigidGroups(EntityList ioRigidGroups)
    {
      throw new NotImplementedException();
    }

    public void SetRigidGroups(EntityList inRigidGroups)
    {
      throw new NotImplementedException();
    }
  }
}
