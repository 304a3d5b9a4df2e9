/*
 * Tests the host's BOM automation calls against a BOM document built over an assembly that holds
 * two occurrences of one part and one occurrence of another. Each test points the BOM at one of
 * the assembly's representations through SetSource, which wraps the setter in a modification. It
 * then reads rows, columns, cells and source settings back by document and element ids. Row ids
 * come from the root row's children, so every test that touches a row sets the source first. The
 * last two tests use the older LinkBom/GetBom access, which leaves the BOM untouched unless a PDM
 * client holding the column property definitions is installed by WithPdmClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.DB.Properties;
using ZalsaNia.Kernel.DB.Sets;
using ZalsaNia.Kernel.SX;
using ZalsaNia.Kernel.TX.Pdm;
using TXProperty = ZalsaNia.Kernel.TX.Properties.Property;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class BomsTests : CadTest
  {
    /// <summary>
    /// NameId and NumberId are shared by the occurrence properties, the BOM columns and the PDM
    /// definitions; column 0 reads NameId and column 1 NumberId, in the order the constructor adds
    /// them.
    /// </summary>
    private static readonly Gun NameId = new Gun( "Pdm", "Name" );

    private static readonly Gun NumberId = new Gun( "Pdm", "PartNumber" );

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh assembly and a
    /// fresh BOM with no source.
    /// </summary>
    private readonly AssemblyDocument assembly = new AssemblyDocument();

    /// <summary>
    /// a1 and a2 are occurrences of the same part document and share one BOM row; b is the only
    /// occurrence of the other part.
    /// </summary>
    private readonly NodeEntity a1, a2, b;

    private readonly BomDocument bom = new BomDocument();

    private IBoms Boms => ZalsaNiaDesignHost.Boms;

    /// <summary>
    /// An assembly that includes part A twice and part B once; a BOM with name and part-number
    /// columns.
    /// </summary>
    public BomsTests()
    {
      PartDocument lA = new PartDocument(), lB = new PartDocument();
      // The inclusion order sets the row order the tests rely on: row 0 is part A and row 1 is
      // part B.
      a1 = Include( lA, "A", "A-1" );
      a2 = Include( lA, "A", "A-2" );
      b = Include( lB, "B", "B-1" );
      bom.BomDefinitionEntity.ColumnDefinitions.Add( new BomColumnDescriptor { PropertyId = NameId, DefaultColumnTitle = "Name", IsVisible = true } );
      // IsVisible is left unset here, and ColumnsAreReadAndTitlesForcedAndUnforced reads column 1
      // back as hidden.
      bom.BomDefinitionEntity.ColumnDefinitions.Add( new BomColumnDescriptor { PropertyId = NumberId, DefaultColumnTitle = "Part number" } );
    }

    private NodeEntity Include( PartDocument inPart, string inName, string inNumber )
    {
      NodeEntity lOccurrence = (NodeEntity) Include( assembly, inPart, null, inName ).Occurrence;
      // These properties are the values the BOM cells show; row A reads back "A"/"A-1", from a1
      // rather than a2.
      lOccurrence.OccurrenceProperties = new[]
      {
        new PropertyWithDefinition { Id = NameId, Value = new TXProperty( inName ) },
        new PropertyWithDefinition { Id = NumberId, Value = new TXProperty( inNumber ) }
      };
      return lOccurrence;
    }

    private void SetSource( RepresentationEntity inRepresentation )
    {
      // Setters throw InvalidOperationException outside a modification (see
      // SettersAreRefusedOutsideAModification), hence the Modifying wrapper.
      Modifying( () => Boms.SetSourceRepresentation( Id( bom ), Id( inRepresentation ) ) );
    }

    /// <summary>
    /// Only the rows directly under the root; the root row itself has an empty cell for each
    /// column.
    /// </summary>
    private List<int> Children() => Boms.GetRowChildrenRows( Id( bom ), Boms.GetRootRow( Id( bom ) ) );

    private List<string> Texts( int inRowId )
    {
      // The property list is discarded; callers compare only the display texts.
      Boms.GetRowContents( Id( bom ), inRowId, out List<Property> lProperties, out List<string> lTexts );
      return lTexts;
    }

    /// <summary>
    /// Runs the action with a PDM client holding the two property definitions, then puts the
    /// previous client back.
    /// </summary>
    private static void WithPdmClient( Action inAction )
    {
      // CurrentPdmClient is static and shared by every test in the collection, so the previous
      // client is put back in the finally even if the action throws.
      PdmClient lPrevious = PdmClientStore.CurrentPdmClient;
      PdmClientStore.CurrentPdmClient = new PdmClient();
      PdmClientStore.CurrentPdmClient.PropertyDefinitions.Add( new PdmPropertyDefinition( NameId ) );
      PdmClientStore.CurrentPdmClient.PropertyDefinitions.Add( new PdmPropertyDefinition( NumberId ) );
      try
      {
        inAction();
      }
      finally
      {
        PdmClientStore.CurrentPdmClient = lPrevious;
      }
    }

    [Fact]
    public void GetPropertyDefinitionsListsThePdmClientsDefinitions()
    {
      WithPdmClient( () =>
        Assert.Equal( new[] { "Pdm/Name", "Pdm/PartNumber" }, Boms.GetPropertyDefinitions().Select( d => d.Domain + "/" + d.Name ) ) );
    }

    [Fact]
    public void IsBomIsTrueOnlyForABom()
    {
      Assert.True( Boms.IsBom( Id( bom ) ) );
      Assert.False( Boms.IsBom( Id( assembly ) ) );
    }

    [Fact]
    public void SourceRepresentationIsSetOnceMadeAndReadBack()
    {
      // Before any source is set, the BOM reports an empty representation, no sets, zero columns
      // and root row id 0.
      Assert.Equal( ElementId.Empty, Boms.GetSourceRepresentation( Id( bom ) ) );
      Assert.Empty( Boms.GetSourceSets( Id( bom ) ) );
      Assert.Equal( 0, Boms.GetColumnCount( Id( bom ) ) );
      Assert.Equal( 0, Boms.GetRootRow( Id( bom ) ) );

      SetSource( assembly.DesignRepresentationEntity );
      // Setting the source a second time switches the representation, and the Single assertion
      // shows it adds no second BomCreation.
      SetSource( assembly.DetailedRepresentationEntity );

      Assert.Equal( Id( assembly.DetailedRepresentationEntity ), Boms.GetSourceRepresentation( Id( bom ) ) );
      Assert.Single( bom.LocalOperations.OfType<BomCreation>() );
    }

    [Fact]
    public void SourceSetsRoundTrip()
    {
      SetSource( assembly.DetailedRepresentationEntity );
      SetDefinitionEntity lSet = new SetDefinitionEntity( assembly, 0 );
      Modifying( () => Boms.SetSourceSets( Id( bom ), new List<ElementId> { Id( lSet ) } ) );
      Assert.Equal( new[] { Id( lSet ) }, Boms.GetSourceSets( Id( bom ) ) );
    }

    [Fact]
    public void ColumnsAreReadAndTitlesForcedAndUnforced()
    {
      SetSource( assembly.DetailedRepresentationEntity );
      // The columns appear only once a source is set; the previous test reads zero before it.
      Assert.Equal( 2, Boms.GetColumnCount( Id( bom ) ) );
      Assert.True( Boms.IsColumnVisible( Id( bom ), 0 ) );
      Assert.False( Boms.IsColumnVisible( Id( bom ), 1 ) );
      PropertyDefinition lDefinition = Boms.GetColumnPropertyDefinition( Id( bom ), 1 );
      Assert.Equal( "Pdm/PartNumber", lDefinition.Domain + "/" + lDefinition.Name );

      Modifying( () => Boms.ForceColumnTitle( Id( bom ), 1, "Ref" ) );
      Assert.True( Boms.IsColumnTitleForced( Id( bom ), 1 ) );
      Assert.Equal( "Ref", Boms.GetColumnTitle( Id( bom ), 1 ) );

      // Unforcing falls back to the column's DefaultColumnTitle, "Part number".
      Modifying( () => Boms.UnforceColumnTitle( Id( bom ), 1 ) );
      Assert.False( Boms.IsColumnTitleForced( Id( bom ), 1 ) );
      Assert.Equal( "Part number", Boms.GetColumnTitle( Id( bom ), 1 ) );
    }

    [Fact]
    public void RowsCountTheOccurrencesOfEachDefinition()
    {
      SetSource( assembly.DetailedRepresentationEntity );
      List<int> lRows = Children();
      // One row per part definition, not per occurrence: row 0 counts both a1 and a2.
      Assert.Equal( 2, lRows.Count );
      Assert.Equal( new[] { Id( a1 ), Id( a2 ) }, Boms.GetRowCountedEntities( Id( bom ), lRows[ 0 ] ) );
      Assert.Equal( new[] { Id( b ) }, Boms.GetRowCountedEntities( Id( bom ), lRows[ 1 ] ) );
      // Part rows have no children, so with this assembly the tree is one level below the root.
      Assert.Empty( Boms.GetRowChildrenRows( Id( bom ), lRows[ 0 ] ) );

      Boms.GetRowContents( Id( bom ), lRows[ 1 ], out List<Property> lProperties, out List<string> lTexts );
      // The properties carry the raw values and the texts carry their display strings; here both
      // are "B" and "B-1".
      Assert.Equal( new object[] { "B", "B-1" }, lProperties.Select( p => p.Value ) );
      Assert.Equal( new[] { "B", "B-1" }, lTexts );
      Boms.GetRowContents( Id( bom ), Boms.GetRootRow( Id( bom ) ), out lProperties, out lTexts );
      // The root row gives a null property and an empty text for each of the two columns.
      Assert.Equal( new Property[] { null, null }, lProperties );
      Assert.Equal( new[] { "", "" }, lTexts );
    }

    [Fact]
    public void RowsAreDeactivatedAndActivated()
    {
      SetSource( assembly.DetailedRepresentationEntity );
      int lRow = Children()[ 1 ];
      Assert.True( Boms.IsRowActive( Id( bom ), lRow ) );
      Modifying( () => Boms.DeactivateRow( Id( bom ), lRow ) );
      Assert.False( Boms.IsRowActive( Id( bom ), lRow ) );
      Modifying( () => Boms.ActivateRow( Id( bom ), lRow ) );
      Assert.True( Boms.IsRowActive( Id( bom ), lRow ) );
    }

    [Fact]
    public void AForcedCellWinsOverTheOccurrencesPropertyUntilUnforced()
    {
      SetSource( assembly.DetailedRepresentationEntity );
      int lRow = Children()[ 0 ];
      // Only column 1 of row A is forced, with "A-X"; column 0 keeps the occurrence's name.
      Modifying( () => Boms.ForceCell( Id( bom ), lRow, 1, new Property( "A-X" ) ) );
      Assert.True( Boms.IsCellForced( Id( bom ), lRow, 1 ) );
      Assert.False( Boms.IsCellForced( Id( bom ), lRow, 0 ) );
      Assert.Equal( new[] { "A", "A-X" }, Texts( lRow ) );
      // The two out lists are parallel: entry i is row lRowIds[i], column lColumnIxs[i].
      Boms.GetForcedCells( Id( bom ), out List<int> lRowIds, out List<int> lColumnIxs );
      Assert.Equal( new[] { lRow }, lRowIds );
      Assert.Equal( new[] { 1 }, lColumnIxs );

      Modifying( () => Boms.UnforceCell( Id( bom ), lRow, 1 ) );
      Assert.False( Boms.IsCellForced( Id( bom ), lRow, 1 ) );
      // After unforcing, the cell shows the occurrence's value "A-1" again.
      Assert.Equal( new[] { "A", "A-1" }, Texts( lRow ) );
    }

    [Fact]
    public void RowsFollowTheSourceRepresentation()
    {
      UserRepresentationEntity lRepresentation = new UserRepresentationEntity( assembly, 0 );
      // The user representation holds only b, so the BOM built from it has a single row counting
      // b.
      lRepresentation.AddRepresentationConstituent( b );
      SetSource( lRepresentation );
      List<int> lRows = Children();
      Assert.Single( lRows );
      Assert.Equal( new[] { Id( b ) }, Boms.GetRowCountedEntities( Id( bom ), lRows[ 0 ] ) );
    }

    [Fact]
    public void SettersAreRefusedOutsideAModification()
    {
      // The source is set inside a modification first so that row ids exist for the refused calls
      // below.
      SetSource( assembly.DetailedRepresentationEntity );
      int lRow = Children()[ 0 ];
      UserRepresentationEntity lRepresentation = new UserRepresentationEntity( assembly, 0 );
      // The base constructor ends any open modification, so each setter here runs outside one and
      // throws.
      Assert.Throws<InvalidOperationException>( () => Boms.SetSourceRepresentation( Id( bom ), Id( lRepresentation ) ) );
      Assert.Throws<InvalidOperationException>( () => Boms.SetSourceSets( Id( bom ), new List<ElementId> { Id( new SetDefinitionEntity( assembly, 0 ) ) } ) );
      Assert.Throws<InvalidOperationException>( () => Boms.ForceColumnTitle( Id( bom ), 0, "T" ) );
      Assert.Throws<InvalidOperationException>( () => Boms.DeactivateRow( Id( bom ), lRow ) );
      Assert.Throws<InvalidOperationException>( () => Boms.ForceCell( Id( bom ), lRow, 0, new Property( "X" ) ) );
      // The reads confirm that none of the refused setters changed the BOM.
      Assert.Equal( Id( assembly.DetailedRepresentationEntity ), Boms.GetSourceRepresentation( Id( bom ) ) );
      Assert.Empty( Boms.GetSourceSets( Id( bom ) ) );
      Assert.False( Boms.IsColumnTitleForced( Id( bom ), 0 ) );
      Assert.True( Boms.IsRowActive( Id( bom ), lRow ) );
      Assert.False( Boms.IsCellForced( Id( bom ), lRow, 0 ) );
    }

#pragma warning disable CS0618 // LinkBom and GetBom are the old BOM access, kept for clients.
    [Fact]
    public void LinkBomNeedsAPdmClientThenMakesOneCreationOnTheDetailedRepresentation()
    {
      // Without a PDM client LinkBom leaves BomEntity null and records no local operation.
      ZalsaNiaDesignHost.Assemblies.LinkBom( Id( assembly ), Id( bom ), false );
      Assert.Null( bom.BomEntity );
      Assert.Empty( bom.LocalOperations );

      WithPdmClient( () =>
      {
        ZalsaNiaDesignHost.Assemblies.LinkBom( Id( assembly ), Id( bom ), false );
        // The BOM is linked twice, once with false and once with true; a single BomCreation shows
        // the second link adds no creation.
        ZalsaNiaDesignHost.Assemblies.LinkBom( Id( assembly ), Id( bom ), true );
      } );
      Assert.Single( bom.LocalOperations.OfType<BomCreation>() );
      Assert.Equal( Id( assembly.DetailedRepresentationEntity ), Boms.GetSourceRepresentation( Id( bom ) ) );
      // The link uses the detailed representation, which gives the two part rows.
      Assert.Equal( 2, Children().Count );
    }

    [Fact]
    public void GetBomGivesTheTitlesAndTheRowsNested()
    {
      WithPdmClient( () => ZalsaNiaDesignHost.Assemblies.LinkBom( Id( assembly ), Id( bom ), false ) );
      BomRoot lRoot = ZalsaNiaDesignHost.Assemblies.GetBom( Id( bom ) );
      Assert.Equal( new[] { "Name", "Part number" }, lRoot.ColumnHeaders );
      // GetBom wraps the rows in one top row for the root, whose values are empty; the part rows
      // are its children, joined here as "A/A-1" and "B/B-1".
      BomRow lTop = Assert.Single( lRoot.Rows );
      Assert.Equal( new[] { "", "" }, lTop.ColumnValues );
      Assert.Equal( new[] { "A/A-1", "B/B-1" }, lTop.Children.Select( r => string.Join( "/", r.ColumnValues ) ) );
      // Each child row's Parent is the same top-row object.
      Assert.All( lTop.Children, r => Assert.Same( lTop, r.Parent ) );

      // On a document that is not a BOM, GetBom gives a root with null headers and null rows
      // instead of throwing.
      BomRoot lNotBom = ZalsaNiaDesignHost.Assemblies.GetBom( Id( assembly ) );
      Assert.Null( lNotBom.ColumnHeaders );
      Assert.Null( lNotBom.Rows );
    }
#pragma warning restore CS0618
  }
}
