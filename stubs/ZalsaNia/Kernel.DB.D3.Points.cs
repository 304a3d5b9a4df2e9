// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.D3.Points.
namespace ZalsaNia.Kernel.DB.D3.Points
{
  public class SmartPoint
  {
    public SmartPoint( double inX, double inY, double inZ )
    {
      X = inX;
      Y = inY;
      Z = inZ;
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }
  }
}
