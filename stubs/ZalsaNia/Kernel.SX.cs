// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.SX, its automation registry.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZalsaNia.Kernel.SX
{
  /// <summary>
  /// Keeps the contract assemblies and the host made for each contract interface.
  /// </summary>
  public static class Automating
  {
    /// <summary>
    /// Automation and its journal are on unless something turns them off.
    /// </summary>
    public static bool IsOn { get; set; } = true;

    public static void AddContractAssembly( string inAssemblyName )
    {
      contractAssemblies.Add( Assembly.Load( inAssemblyName ) );
    }

    /// <summary>
    /// Creates the host and registers it for the interface, which must come from an added
    /// contract assembly and be implemented by the host.
    /// </summary>
    public static void MakeHosts( Type inHostType, Type inContractType )
    {
      if ( !contractAssemblies.Contains( inContractType.Assembly ) )
      {
        throw new InvalidOperationException( inContractType + " is not from a contract assembly." );
      }
      if ( !inContractType.IsAssignableFrom( inHostType ) )
      {
        throw new InvalidOperationException( inHostType + " does not implement " + inContractType + "." );
      }
      hosts[ inContractType ] = Activator.CreateInstance( inHostType, true );
    }

    /// <summary>
    /// The host registered for the interface, or null.
    /// </summary>
    public static object GetHost( Type inContractType )
    {
      hosts.TryGetValue( inContractType, out object lHost );
      return lHost;
    }

    private static readonly HashSet<Assembly> contractAssemblies = new HashSet<Assembly>();

    private static readonly Dictionary<Type, object> hosts = new Dictionary<Type, object>();
  }

  /// <summary>
  /// A global unique name: a domain and a name.
  /// </summary>
  public class Gun
  {
    public Gun( string inDomain, string inName )
    {
      Domain = inDomain;
      Name = inName;
    }

    public string Domain { get; }

    public string Name { get; }

    public override bool Equals( object inOther ) => inOther is Gun lOther && lOther.Domain == Domain && lOther.Name == Name;

    public override int GetHashCode() => ( Domain + "/" + Name ).GetHashCode();

    public override string ToString() => Domain + "/" + Name;
  }
}
