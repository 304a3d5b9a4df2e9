using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Functions;

namespace Example
{
  /// <summary>
  /// The CAD program includes a part twice and a sub-assembly once in an assembly; the client
  /// lists the occurrences, sets and clears collisions management, inherits a function, derives a
  /// part occurrence for modification and is refused a licensed call.
  /// </summary>
  internal static class AssembliesExample
  {
    public static void Run()
    {
      PartDocument lPart = new PartDocument();
      AssemblyDocument lSubAssembly = new AssemblyDocument();
      AssemblyDocument lAssembly = new AssemblyDocument();
      ProvidedFunctionPublishingsFolderEntity lFunction = new ProvidedFunctionPublishingsFolderEntity( lPart, 0 ) { Name = "Drill" };
      foreach ( DesignDocument lDefinition in new DesignDocument[] { lPart, lPart, lSubAssembly } )
      {
        Program.Include( lAssembly, lDefinition, null );
      }
      DocumentId lAssemblyId = DocumentsHost.MakeDocumentId( lAssembly );

      IAssemblies lAssemblies = ZalsaNiaDesignHost.Assemblies;
      List<ElementId> lOccurrences = lAssemblies.GetParts( lAssemblyId );
      foreach ( ElementId lOccurrence in lOccurrences )
      {
        Console.WriteLine( lOccurrence + ": part " + lAssemblies.IsPartOccurrence( lOccurrence ) + ", assembly " + lAssemblies.IsAssemblyOccurrence( lOccurrence ) + ", definition " + lAssemblies.GetOccurrenceDefinition( lOccurrence ) );
      }

      ApplicationHost.StartModifying();
      lAssemblies.SetCollisionsManagement( lAssemblyId, ElementsHost.MakeElementId( lAssembly.DetailedRepresentationEntity ), true, false, true );
      lAssemblies.GetCollisionsManagement( lAssemblyId, out ElementId lRepresentation, out bool lIntersections, out bool lThreading, out bool lRefresh );
      Console.WriteLine( "Collisions management: " + lRepresentation + ", " + lIntersections + ", " + lThreading + ", " + lRefresh );
      lAssemblies.SetCollisionsManagement( lAssemblyId, ElementId.Empty, false, false, false );
      lAssemblies.GetCollisionsManagement( lAssemblyId, out lRepresentation, out lIntersections, out lThreading, out lRefresh );
      Console.WriteLine( "Collisions management cleared: " + lRepresentation.IsEmpty );
      ApplicationHost.EndModifying();

      ElementId lInheriting = lAssemblies.InheritOccurrenceFunctions( lOccurrences[ 0 ], new List<ElementId> { ElementsHost.MakeElementId( lFunction ) } );
      lAssemblies.GetFunctionsInheritingOperation( lInheriting, out ElementId lFrom, out List<ElementId> lFunctions, out List<ElementId> lFolders );
      Console.WriteLine( "Functions inherited from " + lFrom + ": " + string.Join( ", ", lFunctions ) + " into " + string.Join( ", ", lFolders ) );

      DocumentId lDerived = lAssemblies.DerivePartForModification( lOccurrences[ 1 ], true );
      Console.WriteLine( "Derived for modification: " + lDerived + ", now the definition of " + lOccurrences[ 1 ] + ": " + lAssemblies.GetOccurrenceDefinition( lOccurrences[ 1 ] ) );

      ApplicationHost.StartModifying();
      try
      {
        lAssemblies.CreatePositioning( lAssemblyId );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "CreatePositioning: " + lError.Message );
      }
      ApplicationHost.EndModifying();
    }
  }
}
