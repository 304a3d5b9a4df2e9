// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Joints.
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.TX.Units;

namespace ZalsaNia.Cad.Design.DB.Joints
{
  public class CylindricalJointDefinitionEntity : JointDefinitionEntity
  {
    public CylindricalJointDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartAxis Axis { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal InitialDistance { get; set; }

    public bool HasLimits { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MinimumDistance { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MaximumDistance { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal LinearDampingCoefficient { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal AngularDampingCoefficient { get; set; }
  }

  public class JointDefinitionEntity : Entity
  {
    public JointDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public UnitType ActuatableType { get; set; }

    public RigidGroupDefinitionEntity FirstRigidGroup { get; set; }

    public RigidGroupDefinitionEntity SecondRigidGroup { get; set; }

    public int RigidGroupCount => RigidGroups.Count();

    /// <summary>
    /// The two rigid groups that the joint parents, the first one first.
    /// </summary>
    public IEnumerable<Entity> RigidGroups => new Entity[] { FirstRigidGroup, SecondRigidGroup };
  }

  public class JointsFolderEntity : Entity
  {
    public JointsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class JointsManagementOperation : Operation
  {
    public JointsManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// Files the joint in its assembly's joints folder.
    /// </summary>
    public void AddJoint( JointDefinitionEntity inJoint )
    {
      ( (AssemblyDocument) OwnerDocument ).JointsFolderEntity.AddEntity( inJoint );
    }
  }

  public class PrismaticJointDefinitionEntity : JointDefinitionEntity
  {
    public PrismaticJointDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartDirection Direction { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal InitialDistance { get; set; }

    public bool HasLimits { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MinimumDistance { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MaximumDistance { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal DampingCoefficient { get; set; }
  }

  public class RevoluteJointDefinitionEntity : JointDefinitionEntity
  {
    public RevoluteJointDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartAxis Axis { get; set; }

    public SmartPoint Point { get; set; }

    public bool IsMultiTurns { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal InitialAngle { get; set; }

    public bool HasLimits { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MinimumAngle { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MaximumAngle { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal DampingCoefficient { get; set; }
  }

  public class SphericalJointDefinitionEntity : JointDefinitionEntity
  {
    public SphericalJointDefinitionEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartPoint Point { get; set; }

    public bool HasLimits { get; set; }

    public SmartDirection FirstDirection { get; set; }

    public SmartDirection SecondDirection { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal MaximumAngle { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal DampingCoefficient { get; set; }
  }
}
