// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.Automating.Host.Exceptions.
using System;

namespace ZalsaNia.Kernel.Automating.Host.Exceptions
{
  public enum ExceptionMappingBehavior
  {
    Notify
  }

  public class ExceptionMappingBehaviorAttribute : Attribute
  {
    public ExceptionMappingBehaviorAttribute()
    {
    }

    public ExceptionMappingBehaviorAttribute( ExceptionMappingBehavior inBehavior )
    {
    }
  }
}
