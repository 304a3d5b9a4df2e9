/*
 * Builds an assembly document that includes two new part documents, plus a material document, and
 * turns the axle, the assembly and the material into DocumentIds. It then starts the session and
 * the application, and only after that reads the hosts through ZalsaNiaDesignHost with those ids.
 * The material change and the mechanism request run between StartModifying and EndModifying. Of
 * the errors, only MakeMechanism's UnauthorizedAccessException is caught and printed.
 */
using System;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.Automating.Host;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

namespace Example
{
  /// <summary>
  /// Does the CAD program's part (its documents, loading the plug-in, starting the application),
  /// then calls a few hosts as an automation client, printing what comes back.
  /// </summary>
  public static class Program
  {
    public static void Main()
    {
      PartDocument lAxle = new PartDocument();
      AssemblyDocument lAssembly = new AssemblyDocument();
      // The axle is kept in a variable so that its id can be made below, while the wheel is
      // reached only through the assembly.
      Include( lAssembly, lAxle, "Axle" );
      Include( lAssembly, new PartDocument(), "Wheel" );
      DocumentId lAxleId = DocumentsHost.MakeDocumentId( lAxle );
      DocumentId lAssemblyId = DocumentsHost.MakeDocumentId( lAssembly );
      DocumentId lSteelId = DocumentsHost.MakeDocumentId( new MaterialDocument() );

      Session.Start();
      ZalsaNia.Kernel.WX.Application.Start();

      Console.WriteLine( "IsPart(axle): " + ZalsaNiaDesignHost.Parts.IsPart( lAxleId ) );
      Console.WriteLine( "IsAssembly(assembly): " + ZalsaNiaDesignHost.Assemblies.IsAssembly( lAssemblyId ) );
      // string.Join prints each ElementId through its ToString, separated by commas, and an empty
      // list prints nothing after the label.
      Console.WriteLine( "GetParts(assembly): " + string.Join( ", ", ZalsaNiaDesignHost.Assemblies.GetParts( lAssemblyId ) ) );
      Console.WriteLine( "GetRepresentations(axle): " + string.Join( ", ", ZalsaNiaDesignHost.Representations.GetRepresentations( lAxleId ) ) );

      ApplicationHost.StartModifying();
      ZalsaNiaDesignHost.Parts.SetMaterial( lAxleId, lSteelId );
      // Compares the id read back with the one just written, so the line prints True when the
      // material was stored.
      Console.WriteLine( "GetMaterial(axle) is the material set: " + ZalsaNiaDesignHost.Parts.GetMaterial( lAxleId ).Equals( lSteelId ) );
      try
      {
        // The three flags ask to inherit rigid groups, joints and forces; catching the access
        // error lets EndModifying still run.
        ZalsaNiaDesignHost.Mechanisms.MakeMechanism( lAssemblyId, true, true, true );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "MakeMechanism: " + lError.Message );
      }
      ApplicationHost.EndModifying();
    }

    /// <summary>
    /// Includes the definition in the assembly as the CAD program does, filling its representations.
    /// </summary>
    private static void Include( AssemblyDocument inAssembly, DesignDocument inDefinition, string inName )
    {
      // PositionInclusion below needs the inclusion operation returned here, so the two calls must
      // stay in this order.
      InclusionOperation lInclusion = inAssembly.MakeMechanicalDocumentInclusion( inDefinition, null, null, false, null, inName );
      inAssembly.PositionInclusion( lInclusion, null, true, FixedAddingMode.None, -1, null );
    }
  }
}
