// Stand-in for the CAD program's automation contract: the client entry to the hosts that the
// plug-in's session registered.
namespace ZalsaNia.Cad.Design.Automating
{
  /// <summary>
  /// Each property is the host registered for its interface, or null before the hosts are made.
  /// </summary>
  public static class ZalsaNiaDesignHost
  {
    public static IParts Parts => (IParts) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IParts ) );

    public static IAssemblies Assemblies => (IAssemblies) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IAssemblies ) );

    public static IRepresentations Representations => (IRepresentations) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IRepresentations ) );

    public static IMechanisms Mechanisms => (IMechanisms) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IMechanisms ) );

    public static ISimulations Simulations => (ISimulations) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( ISimulations ) );

    public static ITools Tools => (ITools) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( ITools ) );

    public static IUnfoldings Unfoldings => (IUnfoldings) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IUnfoldings ) );

    public static IBoms Boms => (IBoms) ZalsaNia.Kernel.SX.Automating.GetHost( typeof( IBoms ) );
  }
}
