using System;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.Automating.Host;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

namespace Example
{
  /// <summary>
  /// Does the CAD program's part (its documents, loading the plug-in, starting the application),
  /// then calls a few hosts as an automation client.
  /// </summary>
  public static class Program
  {
    public static void Main()
    {
      PartDocument lPart = new PartDocument();
      AssemblyDocument lAssembly = new AssemblyDocument();
      DocumentId lPartId = DocumentsHost.MakeDocumentId( lPart );
      DocumentId lAssemblyId = DocumentsHost.MakeDocumentId( lAssembly );

      Session.Start();
      Console.WriteLine( "Hosts before the application starts: " + ( ZalsaNiaDesignHost.Parts != null ) );
      ZalsaNia.Kernel.WX.Application.Start();

      Console.WriteLine( "IsPart(part): " + ZalsaNiaDesignHost.Parts.IsPart( lPartId ) );
      Console.WriteLine( "IsPart(assembly): " + ZalsaNiaDesignHost.Parts.IsPart( lAssemblyId ) );
      Console.WriteLine( "IsAssembly(assembly): " + ZalsaNiaDesignHost.Assemblies.IsAssembly( lAssemblyId ) );
      Console.WriteLine( "IsMechanism(assembly): " + ZalsaNiaDesignHost.Mechanisms.IsMechanism( lAssemblyId ) );

      ApplicationHost.StartModifying();
      try
      {
        ZalsaNiaDesignHost.Mechanisms.MakeMechanism( lAssemblyId, true, true, true );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "MakeMechanism: " + lError.Message );
      }
      ApplicationHost.EndModifying();

      PartsExample.Run();
      RepresentationsExample.Run();
      AssembliesExample.Run();
      BomsExample.Run();
      MechanismsExample.Run();
      SimulationsExample.Run();
      ToolsExample.Run();
      DialogExample.Run();
    }

    /// <summary>
    /// Includes the definition in the assembly as the CAD program does, filling its representations.
    /// </summary>
    internal static InclusionOperation Include( AssemblyDocument inAssembly, DesignDocument inDefinition, string inName )
    {
      InclusionOperation lInclusion = inAssembly.MakeMechanicalDocumentInclusion( inDefinition, null, null, false, null, inName );
      inAssembly.PositionInclusion( lInclusion, null, true, FixedAddingMode.None, -1, null );
      return lInclusion;
    }
  }
}
