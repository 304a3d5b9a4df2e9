/*
 * Checks the Representations host facade: listing a document's representations and their roles,
 * changing the current one, creating user and simplified representations, and adding, listing and
 * removing constituents, including nested ones. Each test builds a part or assembly, changes it
 * through facade calls wrapped in Modifying and reads the result back through the facade or the
 * document's entity properties. The last test checks that each of the five setters throws
 * InvalidOperationException outside Modifying and leaves the listing, the current representation
 * and the constituents as they were.
 */
using System;
using System.Collections.Generic;
using Xunit;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.D3.Shapes;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class RepresentationsTests : CadTest
  {
    /// <summary>
    /// Read from the host on every access, not cached.
    /// </summary>
    private static IRepresentations Representations => ZalsaNiaDesignHost.Representations;

    [Fact]
    public void ReadingGivesTheFolderRepresentationsAndTheirRoles()
    {
      PartDocument lPart = new PartDocument();
      // An extra plain Entity in the representations folder is not listed: only the detailed and
      // design representations come back, in that order.
      lPart.RepresentationsFolderEntity.AddEntity( new Entity( lPart, 0 ) );

      Assert.Equal( new[] { Id( lPart.DetailedRepresentationEntity ), Id( lPart.DesignRepresentationEntity ) }, Representations.GetRepresentations( Id( lPart ) ) );
      // A new part's current representation is the detailed one.
      Assert.Equal( Id( lPart.DetailedRepresentationEntity ), Representations.GetCurrentRepresentation( Id( lPart ) ) );
      Assert.Equal( Id( lPart.DetailedRepresentationEntity ), Representations.GetDetailedRepresentation( Id( lPart ) ) );
      Assert.Equal( Id( lPart.DesignRepresentationEntity ), Representations.GetDesignRepresentation( Id( lPart ) ) );
      // A new part has no simplified representation, which the getter reports as ElementId.Empty.
      Assert.Equal( ElementId.Empty, Representations.GetSimplifiedRepresentation( Id( lPart ) ) );
    }

    [Fact]
    public void SetCurrentRepresentationMakesItCurrent()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      // The design id is read before any Modifying call, since reading needs no modification.
      ElementId lDesignId = Representations.GetDesignRepresentation( Id( lAssembly ) );

      Modifying( () => Representations.SetCurrentRepresentation( lDesignId ) );

      Assert.Equal( lDesignId, Representations.GetCurrentRepresentation( Id( lAssembly ) ) );
      // Making the design representation current also clears IsCurrent on the detailed entity.
      Assert.False( lAssembly.DetailedRepresentationEntity.IsCurrent );
    }

    [Fact]
    public void CreateRepresentationAddsAUserRepresentationToTheFolder()
    {
      PartDocument lPart = new PartDocument();

      ElementId lId = ElementId.Empty;
      // The id is assigned inside the lambda so it is still available after Modifying returns.
      Modifying( () => lId = Representations.CreateRepresentation( Id( lPart ) ) );

      Assert.IsType<UserRepresentationEntity>( ElementsHost.FindElement( lId ) );
      // Three are listed: detailed, design and the new user representation.
      Assert.Equal( 3, Representations.GetRepresentations( Id( lPart ) ).Count );
      Assert.Contains( lId, Representations.GetRepresentations( Id( lPart ) ) );
    }

    [Fact]
    public void CreateSimplifiedRepresentationGivesTheSameOneEachTime()
    {
      PartDocument lPart = new PartDocument();

      ElementId lFirst = ElementId.Empty;
      ElementId lSecond = ElementId.Empty;
      Modifying( () => lFirst = Representations.CreateSimplifiedRepresentation( Id( lPart ) ) );
      // A second create in a separate Modifying call returns the first id instead of adding
      // another simplified representation, and that id also appears in the listing.
      Modifying( () => lSecond = Representations.CreateSimplifiedRepresentation( Id( lPart ) ) );

      Assert.NotEqual( ElementId.Empty, lFirst );
      Assert.Equal( lFirst, lSecond );
      Assert.Equal( lFirst, Representations.GetSimplifiedRepresentation( Id( lPart ) ) );
      Assert.Contains( lFirst, Representations.GetRepresentations( Id( lPart ) ) );
    }

    [Fact]
    public void ConstituentsAreAddedAndRemoved()
    {
      PartDocument lPart = new PartDocument();
      ShapeEntity lShape = new ShapeEntity( lPart, 0 );
      ElementId lDesignId = Id( lPart.DesignRepresentationEntity );

      Modifying( () => Representations.AddRepresentationConstituent( lDesignId, Id( lShape ) ) );
      Assert.Equal( new[] { Id( lShape ) }, Representations.GetRepresentationConstituents( lDesignId ) );
      // Adding the shape to the design representation leaves the detailed representation's
      // constituents empty.
      Assert.Empty( Representations.GetRepresentationConstituents( Id( lPart.DetailedRepresentationEntity ) ) );

      Modifying( () => Representations.RemoveRepresentationConstituent( lDesignId, Id( lShape ) ) );
      Assert.Empty( Representations.GetRepresentationConstituents( lDesignId ) );
    }

    [Fact]
    public void ConstituentsOfNestedConstituentsAreListedAndRemoved()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      // Includes and positions a sub-assembly so its occurrence is a constituent of the detailed
      // representation; the shape is then attached under that occurrence's constituent entry as a
      // nested constituent.
      InclusionOperation lInclusion = lAssembly.MakeMechanicalDocumentInclusion( new AssemblyDocument(), null, null, false, null, "Sub" );
      lAssembly.PositionInclusion( lInclusion, null, true, FixedAddingMode.None, -1, null );
      RepresentationEntity lDetailed = lAssembly.DetailedRepresentationEntity;
      ShapeEntity lShape = new ShapeEntity( lAssembly, 0 );
      lDetailed.SearchRepresentationConstituent( lInclusion.Occurrence ).AddEntity( new RepresentationConstituentEntity( lAssembly, 0 ) { Source = lShape } );

      // The listing holds both the occurrence and the nested shape, occurrence first.
      Assert.Equal( new[] { Id( lInclusion.Occurrence ), Id( lShape ) }, Representations.GetRepresentationConstituents( Id( lDetailed ) ) );

      // Removing the nested shape leaves the occurrence in place.
      Modifying( () => Representations.RemoveRepresentationConstituent( Id( lDetailed ), Id( lShape ) ) );
      Assert.Equal( new[] { Id( lInclusion.Occurrence ) }, Representations.GetRepresentationConstituents( Id( lDetailed ) ) );
    }

    [Fact]
    public void RemovingAnAbsentConstituentDoesNothing()
    {
      PartDocument lPart = new PartDocument();
      ShapeEntity lIn = new ShapeEntity( lPart, 0 );
      ShapeEntity lOut = new ShapeEntity( lPart, 0 );
      ElementId lDetailedId = Id( lPart.DetailedRepresentationEntity );
      Modifying( () => Representations.AddRepresentationConstituent( lDetailedId, Id( lIn ) ) );

      // Both removes name a pair that doesn't exist: a shape never added, and a shape that was
      // added to detailed but is removed from design. Neither throws, and detailed keeps its
      // constituent.
      Modifying( () => Representations.RemoveRepresentationConstituent( lDetailedId, Id( lOut ) ) );
      Modifying( () => Representations.RemoveRepresentationConstituent( Id( lPart.DesignRepresentationEntity ), Id( lIn ) ) );

      Assert.Equal( new[] { Id( lIn ) }, Representations.GetRepresentationConstituents( lDetailedId ) );
    }

    [Fact]
    public void SettersAreRefusedOutsideAModificationAndChangeNothing()
    {
      PartDocument lPart = new PartDocument();
      ShapeEntity lIn = new ShapeEntity( lPart, 0 );
      ShapeEntity lOut = new ShapeEntity( lPart, 0 );
      ElementId lDetailedId = Id( lPart.DetailedRepresentationEntity );
      Modifying( () => Representations.AddRepresentationConstituent( lDetailedId, Id( lIn ) ) );
      // Snapshot of the listing, compared after the refused calls to show nothing was added.
      List<ElementId> lRepresentations = Representations.GetRepresentations( Id( lPart ) );

      Assert.Throws<InvalidOperationException>( () => Representations.SetCurrentRepresentation( Id( lPart.DesignRepresentationEntity ) ) );
      Assert.Throws<InvalidOperationException>( () => Representations.CreateRepresentation( Id( lPart ) ) );
      Assert.Throws<InvalidOperationException>( () => Representations.CreateSimplifiedRepresentation( Id( lPart ) ) );
      Assert.Throws<InvalidOperationException>( () => Representations.AddRepresentationConstituent( lDetailedId, Id( lOut ) ) );
      Assert.Throws<InvalidOperationException>( () => Representations.RemoveRepresentationConstituent( lDetailedId, Id( lIn ) ) );

      Assert.Equal( lDetailedId, Representations.GetCurrentRepresentation( Id( lPart ) ) );
      Assert.Equal( lRepresentations, Representations.GetRepresentations( Id( lPart ) ) );
      // The refused CreateSimplifiedRepresentation left the part without a simplified entity.
      Assert.Null( lPart.SimplifiedRepresentationEntity );
      Assert.Equal( new[] { Id( lIn ) }, Representations.GetRepresentationConstituents( lDetailedId ) );
    }
  }
}
