// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.Automating.
using System.Collections.Generic;

namespace ZalsaNia.Cad.Design.Automating
{
  public class BomRoot
  {
    public BomRoot(List<string> inColumnHeaders, List<BomRow> inRows)
    {
    }
  }

  public class BomRow
  {
    public BomRow(List<string> inColumnValues, List<BomRow> inChildren, BomRow inParent)
    {
    }
  }

  public enum EnclosingBoxManagementType
  {
    Unmanaged,
    AutomaticallyComputed,
    AutomaticallyComputedWithAlignment,
    Manual
  }

  public enum EnclosingCylinderManagementType
  {
    Unmanaged,
    AutomaticallyComputed,
    Manual
  }

  public enum ForceDrivingInterpolationType
  {
    None,
    Hermite
  }

  public enum JointDrivingInterpolationType
  {
    None,
    Linear,
    Hermite
  }

  public enum JointDrivingType
  {
    Direct,
    Conjoint
  }

  public enum JointType
  {
    None,
    Revolute,
    Prismatic,
    Cylindrical,
    Spherical,
    Unknown
  }

  public enum RigidGroupDrivingType
  {
    Direct,
    Conjoint,
    Conveyer
  }

  public enum StockManagementType
  {
    None,
    Derivation,
    LikeBase,
    OccurrenceDefinition,
    DocumentDefinition,
    ManualDefinition
  }

  public enum SymmetryType
  {
    Undefined,
    Plane,
    Revolution
  }

  public enum TaskType
  {
    None,
    RigidGroupDrivingTask,
    JointsDrivingTask,
    ForcesDrivingTask,
    VisibilityChangeTask,
    GripChangeTask,
    Unknown
  }
}
