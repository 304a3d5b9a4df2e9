// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Constraints.
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.D3.Frames;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Constraints
{
  public class FrameOnFrameConstraintEntity : Entity
  {
    public FrameOnFrameConstraintEntity( DesignDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public SmartFrame SourceFrame { get; set; }

    public SmartFrame DestinationFrame { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal Offset { get; set; }

    public bool IsOffsetReversed { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal XOffset { get; set; }

    public bool IsXOffsetReversed { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal YOffset { get; set; }

    public bool IsYOffsetReversed { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal XAngle { get; set; }

    public bool IsXAngleReversed { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal YAngle { get; set; }

    public bool IsYAngleReversed { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ZAngle { get; set; }

    public bool IsZAngleReversed { get; set; }

    public bool RotatesZYX { get; set; }
  }
}
