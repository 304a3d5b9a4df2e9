// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.D3.Frames.
using ZalsaNia.Kernel.DB.D3.Points;

namespace ZalsaNia.Kernel.DB.D3.Frames
{
  public class SmartFrame : SmartAxis
  {
    public SmartFrame( SmartPoint inOrigin, SmartDirection inZDirection )
      : base( inOrigin, inZDirection )
    {
    }
  }
}
