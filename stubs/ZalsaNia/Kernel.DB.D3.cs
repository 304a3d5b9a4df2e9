// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.D3, the data base's
// smart geometry.
using ZalsaNia.Kernel.DB.D3.Points;

namespace ZalsaNia.Kernel.DB.D3
{
  public class SmartDirection : SmartPoint
  {
    public SmartDirection( double inX, double inY, double inZ )
      : base( inX, inY, inZ )
    {
    }
  }

  /// <summary>
  /// An origin and a direction: the axis itself, the normal of a plane, the Z axis of a frame.
  /// </summary>
  public class SmartAxis
  {
    public SmartAxis( SmartPoint inOrigin, SmartDirection inDirection )
    {
      Origin = inOrigin;
      Direction = inDirection;
    }

    public SmartPoint Origin { get; }

    public SmartDirection Direction { get; }
  }

  public class SmartPlane : SmartAxis
  {
    public SmartPlane( SmartPoint inOrigin, SmartDirection inNormal )
      : base( inOrigin, inNormal )
    {
    }
  }
}
