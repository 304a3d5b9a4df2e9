// Stand-in for the CAD program that loads the plug-in: the client-side smart real that its converters make.
namespace ZalsaNia.Cad.Design.Automating
{
  public class SmartReal
  {
    public SmartReal( double inValue )
    {
      Value = inValue;
    }

    public double Value { get; }

    public override string ToString() => Value.ToString();
  }
}
