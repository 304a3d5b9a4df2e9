// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.Automating.
using System.Collections.Generic;

namespace ZalsaNia.Cad.Design.Automating
{
  public class BomRoot
  {
    public BomRoot( List<string> inColumnHeaders, List<BomRow> inRows )
    {
      ColumnHeaders = inColumnHeaders;
      Rows = inRows;
    }

    public List<string> ColumnHeaders { get; }

    public List<BomRow> Rows { get; }
  }

  public class BomRow
  {
    public BomRow( List<string> inColumnValues, List<BomRow> inChildren, BomRow inParent )
    {
      ColumnValues = inColumnValues;
      Children = inChildren;
      Parent = inParent;
    }

    public List<string> ColumnValues { get; }

    public List<BomRow> Children { get; }

    public BomRow Parent { get; }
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
