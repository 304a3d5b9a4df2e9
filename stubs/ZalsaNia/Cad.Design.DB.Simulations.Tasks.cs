// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Tasks.
using System.Collections.Generic;
using System.Linq;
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
    public ForceDriving( object inOwner, ForceDefinitionEntity inForce )
    {
      Force = inForce;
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
    public ForceDrivingListInElement( object inOwner )
    {
    }
  }

  public class ForcesDrivingTaskDefinitionEntity : TaskDefinitionEntity
  {
    public ForcesDrivingTaskDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public ForceDrivingInterpolationType InterpolationType { get; set; }

    public SmartRealHandleListInElement TimeHandles { get; set; }

    public ForceDrivingListInElement Drivings { get; set; }

    public Document Document => OwnerDocument;
  }

  public class GripChangeTaskDefinitionEntity : TaskDefinitionEntity
  {
    public GripChangeTaskDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsGripping { get; set; }

    public RigidGroupDefinitionEntity GrippingRigidGroup { get; set; }

    /// <summary>
    /// Adds the gripped rigid groups to the list, in the order they were set.
    /// </summary>
    public void GetGrippedRigidGroups( EntityList ioRigidGroups )
    {
      foreach ( Entity lRigidGroup in grippedRigidGroups )
      {
        ioRigidGroups.Add( lRigidGroup );
      }
    }

    public void SetGrippedRigidGroups( EntityList inRigidGroups )
    {
      grippedRigidGroups = new List<Entity>( inRigidGroups );
    }

    private List<Entity> grippedRigidGroups = new List<Entity>();
  }

  public class JointDriving
  {
    public JointDriving( object inOwner, JointDefinitionEntity inJoint )
    {
      Joint = inJoint;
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
    public JointDrivingListInElement( object inOwner )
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
    public JointsDrivingTaskDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public JointDrivingType DrivingType { get; set; }

    public JointDrivingInterpolationType InterpolationType { get; set; }

    public SmartRealHandleListInElement TimeHandles { get; set; }

    public JointDrivingListInElement Drivings { get; set; }

    public Document Document => OwnerDocument;
  }

  public class RigidGroupDrivingTaskDefinitionEntity : TaskDefinitionEntity
  {
    public RigidGroupDrivingTaskDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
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

    public Document Document => OwnerDocument;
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

    /// <summary>
    /// The document's tasks folder, or null when it has none (or for no document).
    /// </summary>
    public static TasksFolderEntity GetFolder( AssemblyDocument inDocument )
    {
      return inDocument?.Elements.OfType<TasksFolderEntity>().FirstOrDefault();
    }
  }

  public class VisibilityChangeTaskDefinitionEntity : TaskDefinitionEntity
  {
    public VisibilityChangeTaskDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsHiding { get; set; }

    /// <summary>
    /// Adds the rigid groups to the list, in the order they were set.
    /// </summary>
    public void GetRigidGroups( EntityList ioRigidGroups )
    {
      foreach ( Entity lRigidGroup in rigidGroups )
      {
        ioRigidGroups.Add( lRigidGroup );
      }
    }

    public void SetRigidGroups( EntityList inRigidGroups )
    {
      rigidGroups = new List<Entity>( inRigidGroups );
    }

    private List<Entity> rigidGroups = new List<Entity>();
  }
}
