// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.WX, its application.
using System;
using System.Collections.Generic;

namespace ZalsaNia.Kernel.WX
{
  public static class Application
  {
    public static bool IsStarted { get; private set; }

    public static void AddStartAction( Action inAction )
    {
      startActions.Add( inAction );
    }

    /// <summary>
    /// Called by the CAD program once it is up: runs the start actions once.
    /// </summary>
    public static void Start()
    {
      if ( IsStarted )
      {
        return;
      }
      IsStarted = true;
      foreach ( Action lAction in startActions )
      {
        lAction();
      }
      startActions.Clear();
    }

    private static readonly List<Action> startActions = new List<Action>();
  }
}
