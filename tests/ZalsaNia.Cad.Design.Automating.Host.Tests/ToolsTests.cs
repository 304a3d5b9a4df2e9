/*
 * Exercises the design host's tool entry points: symmetry creation and editing on parts, mirror
 * and derived documents made under a PDM owner, derivation inheritance flags, and stock
 * management. Edits go through the Tools facade, wrapped in the base class's Modifying helper
 * wherever the test expects them to succeed; the same symmetry and inheritance calls made outside
 * it throw InvalidOperationException and leave prior values readable. WithPdm temporarily swaps
 * the current PDM client for one whose vault maps OwnerId to a local Folder, so documents created
 * under OwnerId can be checked against that folder as owner. Stock tests read through both the
 * newer and older getter variants so the two overloads stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Materials;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Cad.Design.DB.Stocks;
using ZalsaNia.Cad.Design.DB.Symmetries;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Parameters;
using ZalsaNia.Kernel.TX.Pdm;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  /// <summary>
  /// Each test builds its own documents, so the only state shared between tests is the PDM client
  /// that WithPdm swaps in and restores.
  /// </summary>
  public class ToolsTests : CadTest
  {
    /// <summary>
    /// Empty node object that stands in both as the vault entry resolved from OwnerId and as the
    /// owner passed directly to MakeDerivedPart.
    /// </summary>
    private class Folder : INodeObject
    {
    }

    /// <summary>
    /// Every call goes through the same host facade, so these tests cover that entry point rather
    /// than the documents' own methods.
    /// </summary>
    private static ITools Tools => ZalsaNiaDesignHost.Tools;

    /// <summary>
    /// Owner id handed to every Create call; WithPdm registers the folder under its Id string,
    /// which is how the created documents get that folder as owner.
    /// </summary>
    private static readonly PdmObjectId OwnerId = new PdmObjectId( "tools-folder" );

    /// <summary>
    /// Runs the action with a PDM client whose vault holds a folder under <see cref="OwnerId"/>.
    /// </summary>
    private static void WithPdm( Action<Folder> inAction )
    {
      // The previous client is kept so the finally block can restore it even when an assertion
      // inside the action throws; otherwise later tests would see this vault.
      PdmClient lOld = PdmClientStore.CurrentPdmClient;
      PdmClient lClient = new PdmClient();
      Folder lFolder = new Folder();
      // Registering the folder before installing the client makes OwnerId resolvable as soon as
      // the action runs.
      lClient.Vault[ OwnerId.Id ] = lFolder;
      PdmClientStore.CurrentPdmClient = lClient;
      try
      {
        inAction( lFolder );
      }
      finally
      {
        PdmClientStore.CurrentPdmClient = lOld;
      }
    }

    /// <summary>
    /// Plane through (0,0,z) with a +Z normal, so Origin.Z alone identifies which plane was stored;
    /// Plane( 5 ) reads back with Origin.Z equal to 5.
    /// </summary>
    private static SmartPlane3D Plane( double inZ ) => new SmartPlane3D( new SmartPoint3D( 0, 0, inZ ), new SmartDirection3D( 0, 0, 1 ) );

    /// <summary>
    /// Axis along +Y through (x,0,0), so Origin.X identifies the stored axis; Axis( 6 ) reads back
    /// with Origin.X equal to 6.
    /// </summary>
    private static SmartAxis3D Axis( double inX ) => new SmartAxis3D( new SmartPoint3D( inX, 0, 0 ), new SmartDirection3D( 0, 1, 0 ) );

    [Fact]
    public void SymmetriesAreCreatedListedTypedAndEdited()
    {
      PartDocument lPart = new PartDocument();
      // A new part starts with no symmetries, so both queries must report nothing before the
      // modification.
      Assert.False( Tools.IsSymmetrical( Id( lPart ) ) );
      Assert.Empty( Tools.GetSymmetries( Id( lPart ) ) );
      ElementId lPlaneId = ElementId.Empty, lAxisId = ElementId.Empty;
      Modifying( () =>
      {
        lPlaneId = Tools.CreatePlaneSymmetry( Id( lPart ), Plane( 1 ) );
        lAxisId = Tools.CreateRevolutionSymmetry( Id( lPart ), Axis( 2 ) );
      } );
      Assert.True( Tools.IsSymmetrical( Id( lPart ) ) );
      // Symmetries are listed in creation order: the plane first, then the axis.
      Assert.Equal( new[] { lPlaneId, lAxisId }, Tools.GetSymmetries( Id( lPart ) ) );
      Assert.Equal( SymmetryType.Plane, Tools.GetSymmetryType( lPlaneId ) );
      Assert.Equal( SymmetryType.Revolution, Tools.GetSymmetryType( lAxisId ) );
      // An element that is not a symmetry yields Undefined instead of throwing.
      Assert.Equal( SymmetryType.Undefined, Tools.GetSymmetryType( Id( lPart.DetailedRepresentationEntity ) ) );
      // Each created symmetry is backed by a SymmetryCreation local operation whose child entity
      // has the returned id, listed in the same order.
      Assert.Equal( new[] { lPlaneId, lAxisId }, lPart.LocalOperations.OfType<SymmetryCreation>().Where( c => c.IsCreated ).Select( c => Id( c.ChildEntity ) ) );

      Tools.GetPlaneSymmetry( lPlaneId, out SmartPlane3D lPlane );
      Tools.GetRevolutionSymmetry( lAxisId, out SmartAxis3D lAxis );
      Assert.Equal( 1, lPlane.Origin.Z );
      Assert.Equal( 2, lAxis.Origin.X );
      Modifying( () =>
      {
        Tools.SetPlaneSymmetry( lPlaneId, Plane( 5 ) );
        Tools.SetRevolutionSymmetry( lAxisId, Axis( 6 ) );
      } );
      Tools.GetPlaneSymmetry( lPlaneId, out lPlane );
      Tools.GetRevolutionSymmetry( lAxisId, out lAxis );
      Assert.Equal( 5, lPlane.Origin.Z );
      Assert.Equal( 6, lAxis.Origin.X );
    }

    [Fact]
    public void SymmetriesAreRefusedOutsideAModification()
    {
      PartDocument lPart = new PartDocument();
      Assert.Throws<InvalidOperationException>( () => Tools.CreatePlaneSymmetry( Id( lPart ), Plane( 1 ) ) );
      Assert.Throws<InvalidOperationException>( () => Tools.CreateRevolutionSymmetry( Id( lPart ), Axis( 1 ) ) );
      Assert.False( Tools.IsSymmetrical( Id( lPart ) ) );
      Assert.Null( SymmetriesFolderEntity.GetFolder( lPart ) );
      ElementId lPlaneId = ElementId.Empty, lAxisId = ElementId.Empty;
      Modifying( () =>
      {
        lPlaneId = Tools.CreatePlaneSymmetry( Id( lPart ), Plane( 1 ) );
        lAxisId = Tools.CreateRevolutionSymmetry( Id( lPart ), Axis( 2 ) );
      } );
      // Edits outside a modification throw, and the reads below still return the values set at
      // creation (1 and 2), not 7.
      Assert.Throws<InvalidOperationException>( () => Tools.SetPlaneSymmetry( lPlaneId, Plane( 7 ) ) );
      Assert.Throws<InvalidOperationException>( () => Tools.SetRevolutionSymmetry( lAxisId, Axis( 7 ) ) );
      Tools.GetPlaneSymmetry( lPlaneId, out SmartPlane3D lPlane );
      Tools.GetRevolutionSymmetry( lAxisId, out SmartAxis3D lAxis );
      Assert.Equal( 1, lPlane.Origin.Z );
      Assert.Equal( 2, lAxis.Origin.X );
    }

    [Fact]
    public void MirrorAndDerivedDocumentsAreMadeUnderTheOwnerAndLinked()
    {
      PartDocument lPart = new PartDocument();
      MaterialDocument lMaterial = new MaterialDocument();
      CoatingDocument lCoating = new CoatingDocument();
      lPart.MaterialManagementOperation.MaterialDocument = lMaterial;
      lPart.MaterialManagementOperation.CoatingDocument = lCoating;
      AssemblyDocument lAssembly = new AssemblyDocument();
      WithPdm( lFolder =>
      {
        // The third argument is true for three of the four calls and false for one, so both values
        // of it are covered.
        DocumentId lMirrorId = Tools.CreateMirrorDocument( OwnerId, Id( lPart ), true );
        DocumentId lDerivedId = Tools.CreateDerivedDocument( OwnerId, Id( lPart ), false );
        DocumentId lAssemblyMirrorId = Tools.CreateMirrorDocument( OwnerId, Id( lAssembly ), true );
        DocumentId lAssemblyDerivedId = Tools.CreateDerivedDocument( OwnerId, Id( lAssembly ), true );

        // The returned id resolves through DocumentsHost to a document of the same kind as its
        // source.
        PartDocument lMirror = Assert.IsType<PartDocument>( DocumentsHost.FindDocument( lMirrorId ) );
        PartDocument lDerived = Assert.IsType<PartDocument>( DocumentsHost.FindDocument( lDerivedId ) );
        Assert.IsType<AssemblyDocument>( DocumentsHost.FindDocument( lAssemblyMirrorId ) );
        Assert.IsType<AssemblyDocument>( DocumentsHost.FindDocument( lAssemblyDerivedId ) );
        // The owner is the folder found in the swapped client's vault under OwnerId.
        Assert.Same( lFolder, lMirror.Owner );
        Assert.Same( lFolder, lDerived.Owner );

        Assert.True( Tools.IsMirror( lMirrorId ) );
        // A derived document does not count as a mirror; only CreateMirrorDocument results do.
        Assert.False( Tools.IsMirror( lDerivedId ) );
        Assert.True( Tools.IsDerived( lDerivedId ) );
        Assert.True( Tools.IsMirror( lAssemblyMirrorId ) );
        Assert.False( Tools.IsMirror( lAssemblyDerivedId ) );
        Assert.Equal( Id( lPart ), Tools.GetBaseDocument( lDerivedId ) );
        Assert.Equal( Id( lAssembly ), Tools.GetBaseDocument( lAssemblyDerivedId ) );
        // The mirror created above can be found again from the source part.
        Assert.Equal( lMirrorId, Tools.SearchMirrorDocument( Id( lPart ) ) );
  
        // Assert.Same shows the derived part refers to the base part's material and coating
        // documents rather than to copies.
        Assert.Same( lMaterial, lDerived.MaterialManagementOperation.MaterialDocument );
        Assert.Same( lCoating, lDerived.MaterialManagementOperation.CoatingDocument );
        Assert.True( ZalsaNiaDesignHost.Parts.IsMaterialDerived( lDerivedId ) );
        Assert.True( ZalsaNiaDesignHost.Parts.IsCoatingDerived( lDerivedId ) );
        Assert.True( ZalsaNiaDesignHost.Parts.IsFinishingDerived( lDerivedId ) );
      } );

      // Outside WithPdm, a part that was never mirrored or derived answers false or
      // DocumentId.Empty to every query rather than throwing.
      PartDocument lPlain = new PartDocument();
      Assert.False( Tools.IsMirror( Id( lPlain ) ) );
      Assert.False( Tools.IsDerived( Id( lPlain ) ) );
      Assert.Equal( DocumentId.Empty, Tools.GetBaseDocument( Id( lPlain ) ) );
      Assert.Equal( DocumentId.Empty, Tools.SearchMirrorDocument( Id( lPlain ) ) );
      Assert.Equal( DocumentId.Empty, Tools.SearchSymmetricalDocument( Id( lPlain ) ) );
    }

    [Fact]
    public void MirrorAndDerivedDocumentsAreRefusedAndMakeNothing()
    {
      PartDocument lPart = new PartDocument();
      PartDocument lSymmetrical = new PartDocument();
      // lPart now has lSymmetrical as its symmetrical document, which the refusals below depend
      // on.
      lPart.SymmetricalDocument = lSymmetrical;
      DesignDocument lNeither = new DesignDocument();
      WithPdm( lFolder =>
      {
        int lDocuments = Document.All.Count;
        Modifying( () =>
        {
          // Even inside a modification, a document that is another part's symmetrical cannot be
          // mirrored or derived.
          Assert.Throws<InvalidOperationException>( () => Tools.CreateMirrorDocument( OwnerId, Id( lSymmetrical ), true ) );
          Assert.Throws<InvalidOperationException>( () => Tools.CreateDerivedDocument( OwnerId, Id( lSymmetrical ), true ) );
        } );
        Assert.Equal( Id( lSymmetrical ), Tools.SearchSymmetricalDocument( Id( lPart ) ) );
        // Assert.Throws<Exception> needs the exact base Exception type; mirroring a part that
        // already has a symmetrical fails with a message naming it.
        Exception lError = Assert.Throws<Exception>( () => Tools.CreateMirrorDocument( OwnerId, Id( lPart ), true ) );
        Assert.Contains( "symmetrical", lError.Message );
        // A plain DesignDocument is neither a part nor an assembly, so both mirror and derive
        // calls reject it.
        Assert.Contains( "part or an assembly", Assert.Throws<Exception>( () => Tools.CreateMirrorDocument( OwnerId, Id( lNeither ), true ) ).Message );
        Assert.Contains( "part or an assembly", Assert.Throws<Exception>( () => Tools.CreateDerivedDocument( OwnerId, Id( lNeither ), true ) ).Message );
        Assert.Equal( lDocuments, Document.All.Count );
      } );
    }

    [Fact]
    public void DerivationInheritancesRoundTripInsideAModificationOnly()
    {
      // The derived part is made directly on the document, with a fresh folder as owner, outside
      // any PDM client.
      PartDocument lDerived = (PartDocument) new PartDocument().MakeDerivedPart( new Folder(), false );
      ParameterEntity lFirst = new ParameterEntity( lDerived, 0 ), lSecond = new ParameterEntity( lDerived, 0 );
      // The 22 flags follow i % 3 != 1, so index 0 is true, 1 false, 2 and 3 true, 4 false; the
      // mixed pattern catches flags being swapped.
      bool[] lFlags = Enumerable.Range( 0, 22 ).Select( i => i % 3 != 1 ).ToArray();
      // The parameter list sits between the eighth and ninth flags in the signature; lSet and lGet
      // both map array index k to the same position, so round-tripped arrays compare directly.
      Action<bool[], List<ElementId>> lSet = ( f, p ) => Tools.SetDerivationInheritances( Id( lDerived ), f[ 0 ], f[ 1 ], f[ 2 ], f[ 3 ], f[ 4 ], f[ 5 ], f[ 6 ], f[ 7 ], p, f[ 8 ], f[ 9 ], f[ 10 ], f[ 11 ], f[ 12 ], f[ 13 ], f[ 14 ], f[ 15 ], f[ 16 ], f[ 17 ], f[ 18 ], f[ 19 ], f[ 20 ], f[ 21 ] );
      Func<List<ElementId>, bool[]> lGet = p =>
      {
        Tools.GetDerivationInheritances( Id( lDerived ), out bool l0, out bool l1, out bool l2, out bool l3, out bool l4, out bool l5, out bool l6, out bool l7, out List<ElementId> lParameters, out bool l8, out bool l9, out bool l10, out bool l11, out bool l12, out bool l13, out bool l14, out bool l15, out bool l16, out bool l17, out bool l18, out bool l19, out bool l20, out bool l21 );
        // The parameters read are appended to the caller's list, which is why lRead is cleared
        // before each reuse.
        p.AddRange( lParameters );
        return new[] { l0, l1, l2, l3, l4, l5, l6, l7, l8, l9, l10, l11, l12, l13, l14, l15, l16, l17, l18, l19, l20, l21 };
      };

      Modifying( () => lSet( lFlags, new List<ElementId> { Id( lSecond ), Id( lFirst ) } ) );
      List<ElementId> lRead = new List<ElementId>();
      Assert.Equal( lFlags, lGet( lRead ) );
      Assert.Equal( new[] { Id( lSecond ), Id( lFirst ) }, lRead );

      // Inverting every flag makes each one change, so a flag that failed to update would break
      // the comparison; the parameter list also shrinks to one id.
      bool[] lOthers = lFlags.Select( f => !f ).ToArray();
      Modifying( () => lSet( lOthers, new List<ElementId> { Id( lFirst ) } ) );
      lRead.Clear();
      Assert.Equal( lOthers, lGet( lRead ) );
      Assert.Equal( new[] { Id( lFirst ) }, lRead );

      // Outside a modification the set throws, and the readback still matches lOthers and the
      // single-id list.
      Assert.Throws<InvalidOperationException>( () => lSet( lFlags, new List<ElementId>() ) );
      lRead.Clear();
      Assert.Equal( lOthers, lGet( lRead ) );
      Assert.Equal( new[] { Id( lFirst ) }, lRead );
    }

    /// <summary>
    /// Reads the type through both GetStockManagement2 and GetStockManagement and asserts they
    /// agree, so every ReadStock call also checks the older overload.
    /// </summary>
    private static StockManagementType ReadStock( DesignDocument inDocument, out DocumentId outDocumentId, out ElementId outOccurrenceId, out SmartText outName, out SmartText outDimensions )
    {
      Tools.GetStockManagement2( Id( inDocument ), out StockManagementType lType, out outDocumentId, out outOccurrenceId, out outName, out _, out _, out _, out outDimensions );
      Tools.GetStockManagement( Id( inDocument ), out StockManagementType lType1, out _, out _, out _, out _, out _, out _ );
      Assert.Equal( lType, lType1 );
      return lType;
    }

    private static void SetStock( DesignDocument inDocument, StockManagementType inType, DocumentId inDocumentId, ElementId inOccurrenceId )
    {
      // The four text arguments are null, so this helper only sets the type and the document or
      // occurrence reference.
      Tools.SetStockManagement( Id( inDocument ), inType, inDocumentId, inOccurrenceId, null, null, null, null );
    }

    [Fact]
    public void StockManagementWalksEveryType()
    {
      PartDocument lDerived = (PartDocument) new PartDocument().MakeDerivedPart( new Folder(), false );
      PartDocument lStock = new PartDocument();
      NodeEntity lOccurrence = new PartEntity( lDerived, 0 );

      // Before any stock is set, all five parameter ids are empty and the type is None.
      Tools.GetStockParameters2( Id( lDerived ), out ElementId lName, out ElementId lDescription, out ElementId lPartNumber, out ElementId lRevision, out ElementId lDimensions );
      Assert.All( new[] { lName, lDescription, lPartNumber, lRevision, lDimensions }, i => Assert.Equal( ElementId.Empty, i ) );
      Assert.Equal( StockManagementType.None, ReadStock( lDerived, out _, out _, out _, out _ ) );

      // These calls run outside Modifying and still take effect, unlike the symmetry and
      // inheritance edits.
      SetStock( lDerived, StockManagementType.Derivation, DocumentId.Empty, ElementId.Empty );
      Assert.Equal( StockManagementType.Derivation, ReadStock( lDerived, out _, out _, out _, out _ ) );
      SetStock( lDerived, StockManagementType.LikeBase, DocumentId.Empty, ElementId.Empty );
      Assert.Equal( StockManagementType.LikeBase, ReadStock( lDerived, out _, out _, out _, out _ ) );
      SetStock( lDerived, StockManagementType.DocumentDefinition, Id( lStock ), ElementId.Empty );
      Assert.Equal( StockManagementType.DocumentDefinition, ReadStock( lDerived, out DocumentId lStockId, out _, out _, out _ ) );
      Assert.Equal( Id( lStock ), lStockId );
      // Only the newer overload takes the dimensions text, given here as the last argument.
      Tools.SetStockManagement2( Id( lDerived ), StockManagementType.ManualDefinition, DocumentId.Empty, ElementId.Empty, new SmartText( "Bar" ), null, null, null, new SmartText( "20x20" ) );
      Assert.Equal( StockManagementType.ManualDefinition, ReadStock( lDerived, out _, out _, out SmartText lText, out SmartText lDimensionsText ) );
      Assert.Equal( "Bar", lText.Value );
      Assert.Equal( "20x20", lDimensionsText.Value );
      SetStock( lDerived, StockManagementType.OccurrenceDefinition, DocumentId.Empty, Id( lOccurrence ) );
      Assert.Equal( StockManagementType.OccurrenceDefinition, ReadStock( lDerived, out _, out ElementId lOccurrenceId, out _, out _ ) );
      Assert.Equal( Id( lOccurrence ), lOccurrenceId );

      StockParametersFolderEntity lFolder = StockParametersFolderEntity.GetFolder( lDerived );
      Tools.GetStockParameters2( Id( lDerived ), out lName, out lDescription, out lPartNumber, out lRevision, out lDimensions );
      Tools.GetStockParameters( Id( lDerived ), out ElementId lName1, out _, out _, out ElementId lRevision1 );
      // Once stock is set, the folder's entities appear in the order name, description, part
      // number, revision, dimensions, matching the five outputs of GetStockParameters2.
      Assert.Equal( lFolder.Entities.Select( e => Id( e ) ), new[] { lName, lDescription, lPartNumber, lRevision, lDimensions } );
      // The older getter returns four ids; its first and fourth match the newer getter's name and
      // revision.
      Assert.Equal( new[] { lName, lRevision }, new[] { lName1, lRevision1 } );
    }

    [Fact]
    public void StockOccurrenceWinsAndNoneLeavesNothing()
    {
      PartDocument lPart = new PartDocument();
      NodeEntity lOccurrence = new PartEntity( lPart, 0 );
      SetStock( lPart, StockManagementType.OccurrenceDefinition, DocumentId.Empty, Id( lOccurrence ) );
      // The document definition set after the occurrence definition does not replace it: the type
      // still reads OccurrenceDefinition.
      SetStock( lPart, StockManagementType.DocumentDefinition, Id( new PartDocument() ), ElementId.Empty );
      Assert.Equal( StockManagementType.OccurrenceDefinition, ReadStock( lPart, out _, out _, out _, out _ ) );

      PartDocument lManual = new PartDocument();
      Tools.SetStockManagement( Id( lManual ), StockManagementType.ManualDefinition, DocumentId.Empty, ElementId.Empty, new SmartText( "Bar" ), null, null, null );
      // Setting None after a manual definition removes the management operation and the parameters
      // folder, so the name reads null and the name id reads empty.
      SetStock( lManual, StockManagementType.None, DocumentId.Empty, ElementId.Empty );
      Assert.Equal( StockManagementType.None, ReadStock( lManual, out _, out _, out SmartText lName, out _ ) );
      Assert.Null( lName );
      Assert.Null( StockManagementOperation.GetManagement( lManual ) );
      Assert.Null( StockParametersFolderEntity.GetFolder( lManual ) );
      Tools.GetStockParameters( Id( lManual ), out ElementId lNameId, out _, out _, out _ );
      Assert.Equal( ElementId.Empty, lNameId );
    }
  }
}
