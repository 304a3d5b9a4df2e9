using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.D3.Shapes;

namespace Example
{
  /// <summary>
  /// The CAD program makes a part with a shape; a client lists its representations, creates a
  /// third and a simplified one, makes the third current, and adds and removes a constituent.
  /// </summary>
  internal static class RepresentationsExample
  {
    public static void Run()
    {
      PartDocument lPart = new PartDocument();
      ShapeEntity lShape = new ShapeEntity( lPart, 0 );
      DocumentId lPartId = DocumentsHost.MakeDocumentId( lPart );
      ElementId lShapeId = ElementsHost.MakeElementId( lShape );
      IRepresentations lRepresentations = ZalsaNiaDesignHost.Representations;

      Console.WriteLine( "Representations: " + Show( lRepresentations.GetRepresentations( lPartId ) ) );
      Console.WriteLine( "Current: " + lRepresentations.GetCurrentRepresentation( lPartId ) );
      Console.WriteLine( "Simplified: " + lRepresentations.GetSimplifiedRepresentation( lPartId ) );

      try
      {
        lRepresentations.CreateRepresentation( lPartId );
      }
      catch ( InvalidOperationException lError )
      {
        Console.WriteLine( "CreateRepresentation outside a modification: " + lError.Message );
      }

      ApplicationHost.StartModifying();
      ElementId lThirdId = lRepresentations.CreateRepresentation( lPartId );
      ElementId lSimplifiedId = lRepresentations.CreateSimplifiedRepresentation( lPartId );
      lRepresentations.SetCurrentRepresentation( lThirdId );
      lRepresentations.AddRepresentationConstituent( lThirdId, lShapeId );
      ApplicationHost.EndModifying();

      Console.WriteLine( "Representations: " + Show( lRepresentations.GetRepresentations( lPartId ) ) );
      Console.WriteLine( "Simplified: " + lSimplifiedId + " = " + lRepresentations.GetSimplifiedRepresentation( lPartId ) );
      Console.WriteLine( "Current: " + lRepresentations.GetCurrentRepresentation( lPartId ) );
      Console.WriteLine( "Constituents: " + Show( lRepresentations.GetRepresentationConstituents( lThirdId ) ) );

      ApplicationHost.StartModifying();
      lRepresentations.RemoveRepresentationConstituent( lThirdId, lShapeId );
      ApplicationHost.EndModifying();

      Console.WriteLine( "Constituents after removing: " + Show( lRepresentations.GetRepresentationConstituents( lThirdId ) ) );
    }

    private static string Show( List<ElementId> inIds )
    {
      return "[" + string.Join( ", ", inIds.Select( i => i.ToString() ) ) + "]";
    }
  }
}
