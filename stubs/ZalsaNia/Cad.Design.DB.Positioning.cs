// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Positioning.
using ZalsaNia.Cad.Design.DB.Constraints;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Positioning
{
  public class ConstrainedPositioningOperation : Operation
  {
    public ConstrainedPositioningOperation( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public new void Create()
    {
      base.Create();
    }

    public DesignDocument Document { get; set; }

    public void AddConstraint( FrameOnFrameConstraintEntity inConstraint )
    {
    }
  }

  public enum FixedAddingMode
  {
    None,
    AfterFixedConstraints
  }
}
