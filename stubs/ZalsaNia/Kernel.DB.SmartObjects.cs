// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.SmartObjects, the data
// base's smart values.
namespace ZalsaNia.Kernel.DB.SmartObjects
{
  public class SmartObject
  {
    public SmartObject( object inValue )
    {
      Value = inValue;
    }

    public object Value { get; }
  }

  public class SmartInteger
  {
    public SmartInteger( int inValue )
    {
      Value = inValue;
    }

    public int Value { get; }
  }

  public class SmartText
  {
    public SmartText( string inValue )
    {
      Value = inValue;
    }

    public string Value { get; }
  }
}
