// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.SX.Collections.Generic.

namespace ZalsaNia.Kernel.SX.Collections.Generic
{
  public class List<T> : System.Collections.Generic.List<T>
  {
    public List()
    {
    }

    public List( int inCapacity )
      : base( inCapacity )
    {
    }

    public bool IsEmpty => Count == 0;
  }

  public class Pair<T1, T2>
  {
    public T1 First { get; set; }
  }
}
