/*
 * Exercises the Parts host facade on in-memory documents: part and derived-part kind checks,
 * material, coating and finishing links, the derived flags, and enclosing box and cylinder
 * management, plus the unfolding kind check and two refused unfolding calls. Each test builds its
 * own documents and reads results back through the same facade. Where a getter returns an element
 * id, the test compares it with the id of the document's own entity. Material setters run inside
 * Modifying and must throw InvalidOperationException outside it, while the box and cylinder
 * setters are called directly. The static frame and axis are shared inputs whose known numbers the
 * read-backs are checked against.
 */
using System;
using Xunit;
using ZalsaNia.Cad.Design.DB.Derivations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Cad.Design.DB.SheetMetal.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class PartsTests : CadTest
  {
    /// <summary>
    /// Expression-bodied, so ZalsaNiaDesignHost.Parts is read on every access rather than cached
    /// once, and each test uses whatever the host holds at that moment.
    /// </summary>
    private static IParts Parts => ZalsaNiaDesignHost.Parts;

    /// <summary>
    /// Origin (1, 2, 3) with direction +Z. The manual box round trip expects 1, 2, 3 and
    /// Direction.Z = 1 back, and the alignment test reads Origin.Z = 3.
    /// </summary>
    private static readonly SmartFrame3D frame = new SmartFrame3D( new SmartPoint3D( 1, 2, 3 ), new SmartDirection3D( 0, 0, 1 ) );

    /// <summary>
    /// Axis through the origin along +X; the cylinder tests recognise it after a round trip by
    /// Direction.X == 1.
    /// </summary>
    private static readonly SmartAxis3D axis = new SmartAxis3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 1, 0, 0 ) );

    /// <summary>
    /// Resolves the part's id and forwards all six outs unchanged, so tests can pass a PartDocument
    /// straight in.
    /// </summary>
    private static void GetBox( PartDocument inPart, out EnclosingBoxManagementType outType, out SmartFrame3D outAlignment, out SmartFrame3D outFrame, out SmartReal outX, out SmartReal outY, out SmartReal outZ )
    {
      Parts.GetEnclosingBoxManagement( Id( inPart ), out outType, out outAlignment, out outFrame, out outX, out outY, out outZ );
    }

    /// <summary>
    /// Hands the management type back as the return value instead of an out, so a test can assert
    /// it inline while still receiving axis, center, diameter and length.
    /// </summary>
    private static EnclosingCylinderManagementType GetCylinder( PartDocument inPart, out SmartAxis3D outAxis, out SmartPoint3D outCenter, out SmartReal outDiameter, out SmartReal outLength )
    {
      Parts.GetEnclosingCylinderManagement( Id( inPart ), out EnclosingCylinderManagementType lType, out outAxis, out outCenter, out outDiameter, out outLength );
      return lType;
    }

    /// <summary>
    /// Manual mode with a null alignment, the shared frame and sizes 10, 20 and 30 for X, Y and Z.
    /// It is called without Modifying, and the box tests expect no exception from it.
    /// </summary>
    private static void SetManualBox( PartDocument inPart )
    {
      Parts.SetEnclosingBoxManagement( Id( inPart ), EnclosingBoxManagementType.Manual, null, frame, new SmartReal( 10 ), new SmartReal( 20 ), new SmartReal( 30 ) );
    }

    /// <summary>
    /// Manual cylinder on the shared axis with center (4, 5, 6), diameter 8 and length 40; the
    /// round-trip test expects 4, 5, 6, 8, 40 back in that order.
    /// </summary>
    private static void SetManualCylinder( PartDocument inPart )
    {
      Parts.SetEnclosingCylinderManagement( Id( inPart ), EnclosingCylinderManagementType.Manual, axis, new SmartPoint3D( 4, 5, 6 ), new SmartReal( 8 ), new SmartReal( 40 ) );
    }

    [Fact]
    public void PartKind()
    {
      PartDocument lPart = new PartDocument();
      PartDocument lDerived = new PartDocument();
      // Giving the document a DerivationOperation is what makes lDerived count as derived here,
      // while lPart, which has none, must not.
      lDerived.DerivationOperation = new DerivationOperation( lDerived, 0 );
      Assert.True( Parts.IsPart( Id( lDerived ) ) );
      // An unfolding document is not reported as a part, and an assembly is not reported as a
      // derived part, so both kind checks look at the document type and not only at a derivation.
      Assert.False( Parts.IsPart( Id( new UnfoldingDocument() ) ) );
      Assert.True( Parts.IsDerivedPart( Id( lDerived ) ) );
      Assert.False( Parts.IsDerivedPart( Id( lPart ) ) );
      Assert.False( Parts.IsDerivedPart( Id( new AssemblyDocument() ) ) );
    }

    [Fact]
    public void MaterialsRoundTripAndEmptyClears()
    {
      PartDocument lPart = new PartDocument();
      // Each linked document is created once and its id is kept, so the getters can be compared
      // with exactly the ids that were set.
      DocumentId lMaterial = Id( new MaterialDocument() );
      DocumentId lCoating = Id( new CoatingDocument() );
      DocumentId lFinishing = Id( new FinishingDocument() );
      // All three setters run in one Modifying call; afterwards each getter returns its own id, so
      // the three links are stored separately.
      Modifying( () =>
      {
        Parts.SetMaterial( Id( lPart ), lMaterial );
        Parts.SetCoating( Id( lPart ), lCoating );
        Parts.SetFinishing( Id( lPart ), lFinishing );
      } );
      Assert.Equal( lMaterial, Parts.GetMaterial( Id( lPart ) ) );
      Assert.Equal( lCoating, Parts.GetCoating( Id( lPart ) ) );
      Assert.Equal( lFinishing, Parts.GetFinishing( Id( lPart ) ) );
      // The journal must contain the exact text of the SetMaterial call, so renaming the facade
      // property or the method changes what this assertion looks for.
      Assert.Contains( "ZalsaNiaDesignHost.Parts.SetMaterial", Journaling.Lines );
      Modifying( () =>
      {
        // Passing DocumentId.Empty is how a link is cleared; afterwards the getters report
        // DocumentId.Empty instead of the previous ids.
        Parts.SetMaterial( Id( lPart ), DocumentId.Empty );
        Parts.SetCoating( Id( lPart ), DocumentId.Empty );
        Parts.SetFinishing( Id( lPart ), DocumentId.Empty );
      } );
      Assert.Equal( DocumentId.Empty, Parts.GetMaterial( Id( lPart ) ) );
      Assert.Equal( DocumentId.Empty, Parts.GetCoating( Id( lPart ) ) );
      Assert.Equal( DocumentId.Empty, Parts.GetFinishing( Id( lPart ) ) );
    }

    [Fact]
    public void MaterialSettersOutsideAModificationAreRefusedAndChangeNothing()
    {
      PartDocument lPart = new PartDocument();
      DocumentId lMaterial = Id( new MaterialDocument() );
      // The first set happens inside Modifying, which gives the part a value that the refused
      // calls below must not overwrite.
      Modifying( () => Parts.SetMaterial( Id( lPart ), lMaterial ) );
      // Outside Modifying each setter throws InvalidOperationException. The reads that follow show
      // the material keeps its first id and coating and finishing stay Empty, so a refused call
      // writes nothing.
      Assert.Throws<InvalidOperationException>( () => Parts.SetMaterial( Id( lPart ), Id( new MaterialDocument() ) ) );
      Assert.Throws<InvalidOperationException>( () => Parts.SetCoating( Id( lPart ), Id( new CoatingDocument() ) ) );
      Assert.Throws<InvalidOperationException>( () => Parts.SetFinishing( Id( lPart ), Id( new FinishingDocument() ) ) );
      Assert.Equal( lMaterial, Parts.GetMaterial( Id( lPart ) ) );
      Assert.Equal( DocumentId.Empty, Parts.GetCoating( Id( lPart ) ) );
      Assert.Equal( DocumentId.Empty, Parts.GetFinishing( Id( lPart ) ) );
    }

    [Fact]
    public void DerivedFlagsFollowTheMaterialManagement()
    {
      PartDocument lPart = new PartDocument();
      // A new part reports none of the three derived flags.
      Assert.False( Parts.IsMaterialDerived( Id( lPart ) ) || Parts.IsCoatingDerived( Id( lPart ) ) || Parts.IsFinishingDerived( Id( lPart ) ) );
      // The flags are set directly on the part's MaterialManagementOperation, not through the
      // facade, so the getters are checked to read that operation's state.
      lPart.MaterialManagementOperation.IsMaterialDerived = true;
      lPart.MaterialManagementOperation.IsCoatingDerived = true;
      lPart.MaterialManagementOperation.IsFinishingDerived = true;
      Assert.True( Parts.IsMaterialDerived( Id( lPart ) ) && Parts.IsCoatingDerived( Id( lPart ) ) && Parts.IsFinishingDerived( Id( lPart ) ) );
    }

    [Fact]
    public void ManualBoxRoundTripsWithItsEntities()
    {
      PartDocument lPart = new PartDocument();
      SetManualBox( lPart );
      GetBox( lPart, out EnclosingBoxManagementType lType, out SmartFrame3D lAlignment, out SmartFrame3D lFrame, out SmartReal lX, out SmartReal lY, out SmartReal lZ );
      Assert.Equal( EnclosingBoxManagementType.Manual, lType );
      // An alignment passed as null in manual mode comes back null rather than being filled with a
      // default.
      Assert.Null( lAlignment );
      // Only the origin and Direction.Z are compared: 1, 2, 3 and 1 from the shared frame.
      Assert.Equal( new[] { 1.0, 2, 3, 1 }, new[] { lFrame.Origin.X, lFrame.Origin.Y, lFrame.Origin.Z, lFrame.Direction.Z } );
      Assert.Equal( new[] { 10.0, 20, 30 }, new[] { lX.Value, lY.Value, lZ.Value } );
      // The frame getter returns the id of the part's own EnclosingBoxFrameEntity, and the
      // parameters getter returns the ids of its X, Y and Z size parameter entities, in that
      // order.
      Assert.Equal( Id( lPart.EnclosingBoxFrameEntity ), Parts.GetEnclosingBoxFrame( Id( lPart ) ) );
      Parts.GetEnclosingBoxParameters( Id( lPart ), out ElementId lXId, out ElementId lYId, out ElementId lZId );
      Assert.Equal( new[] { Id( lPart.EnclosingBoxXSizeParameterEntity ), Id( lPart.EnclosingBoxYSizeParameterEntity ), Id( lPart.EnclosingBoxZSizeParameterEntity ) }, new[] { lXId, lYId, lZId } );
      // Checks that X differs from Y and Y differs from Z.
      Assert.True( lXId != lYId && lYId != lZId );
    }

    [Fact]
    public void AutomaticBoxTypesClearTheManualValues()
    {
      PartDocument lPart = new PartDocument();
      SetManualBox( lPart );
      // Switching to AutomaticallyComputedWithAlignment with the shared frame as alignment keeps
      // the alignment (Origin.Z reads 3), while the manual frame and the X size come back null.
      Parts.SetEnclosingBoxManagement( Id( lPart ), EnclosingBoxManagementType.AutomaticallyComputedWithAlignment, frame, null, null, null, null );
      GetBox( lPart, out EnclosingBoxManagementType lType, out SmartFrame3D lAlignment, out SmartFrame3D lFrame, out SmartReal lX, out _, out _ );
      Assert.Equal( EnclosingBoxManagementType.AutomaticallyComputedWithAlignment, lType );
      Assert.Equal( 3, lAlignment.Origin.Z );
      Assert.Null( lFrame );
      Assert.Null( lX );
      // Manual values are restored first, so the second switch is also tested starting from the
      // manual state.
      SetManualBox( lPart );
      // A frame, an alignment and an X size are all passed here, yet all five outputs come back
      // null, so AutomaticallyComputed keeps none of the values passed to it.
      Parts.SetEnclosingBoxManagement( Id( lPart ), EnclosingBoxManagementType.AutomaticallyComputed, frame, frame, new SmartReal( 1 ), null, null );
      GetBox( lPart, out lType, out lAlignment, out lFrame, out lX, out SmartReal lY, out SmartReal lZ );
      Assert.Equal( EnclosingBoxManagementType.AutomaticallyComputed, lType );
      Assert.True( lAlignment == null && lFrame == null && lX == null && lY == null && lZ == null );
    }

    [Fact]
    public void UnmanagedBoxAfterManualIsReportedUnmanaged()
    {
      PartDocument lPart = new PartDocument();
      SetManualBox( lPart );
      // Switching to Unmanaged after Manual leaves the frame and X size reading back as null.
      Parts.SetEnclosingBoxManagement( Id( lPart ), EnclosingBoxManagementType.Unmanaged, null, null, null, null, null );
      GetBox( lPart, out EnclosingBoxManagementType lType, out _, out SmartFrame3D lFrame, out SmartReal lX, out _, out _ );
      Assert.Equal( EnclosingBoxManagementType.Unmanaged, lType );
      Assert.True( lFrame == null && lX == null );
    }

    [Fact]
    public void ManualCylinderRoundTripsWithItsEntities()
    {
      PartDocument lPart = new PartDocument();
      // Before any set, a new part reports Unmanaged with a null axis and has no
      // EnclosingCylinderManagementOperation.
      Assert.Equal( EnclosingCylinderManagementType.Unmanaged, GetCylinder( lPart, out SmartAxis3D lAxis, out _, out _, out _ ) );
      Assert.Null( lAxis );
      Assert.Null( lPart.EnclosingCylinderManagementOperation );
      SetManualCylinder( lPart );
      Assert.Equal( EnclosingCylinderManagementType.Manual, GetCylinder( lPart, out lAxis, out SmartPoint3D lCenter, out SmartReal lDiameter, out SmartReal lLength ) );
      Assert.Equal( 1, lAxis.Direction.X );
      // The center's X, Y and Z, the diameter and the length are compared in one array: 4, 5, 6,
      // 8, 40.
      Assert.Equal( new[] { 4.0, 5, 6, 8, 40 }, new[] { lCenter.X, lCenter.Y, lCenter.Z, lDiameter.Value, lLength.Value } );
      // The axis and center-point getters return the ids of the part's own entities, and the
      // diameter and length parameters are separate elements.
      Assert.Equal( Id( lPart.EnclosingCylinderAxisEntity ), Parts.GetEnclosingCylinderAxis( Id( lPart ) ) );
      Assert.Equal( Id( lPart.EnclosingCylinderCenterPointEntity ), Parts.GetEnclosingCylinderCenterPoint( Id( lPart ) ) );
      Parts.GetEnclosingCylinderParameters( Id( lPart ), out ElementId lDiameterId, out ElementId lLengthId );
      Assert.Equal( Id( lPart.EnclosingCylinderDiameterParameterEntity ), lDiameterId );
      Assert.Equal( Id( lPart.EnclosingCylinderLengthParameterEntity ), lLengthId );
      Assert.NotEqual( lDiameterId, lLengthId );
    }

    [Fact]
    public void AutomaticOrUnmanagedCylinderAfterManual()
    {
      PartDocument lPart = new PartDocument();
      SetManualCylinder( lPart );
      // AutomaticallyComputed keeps the axis (Direction.X is 1) but drops the center, diameter and
      // length that were passed with it.
      Parts.SetEnclosingCylinderManagement( Id( lPart ), EnclosingCylinderManagementType.AutomaticallyComputed, axis, new SmartPoint3D( 1, 1, 1 ), new SmartReal( 1 ), null );
      Assert.Equal( EnclosingCylinderManagementType.AutomaticallyComputed, GetCylinder( lPart, out SmartAxis3D lAxis, out SmartPoint3D lCenter, out SmartReal lDiameter, out SmartReal lLength ) );
      Assert.Equal( 1, lAxis.Direction.X );
      Assert.True( lCenter == null && lDiameter == null && lLength == null );
      SetManualCylinder( lPart );
      // Unmanaged after Manual clears both the axis and the center.
      Parts.SetEnclosingCylinderManagement( Id( lPart ), EnclosingCylinderManagementType.Unmanaged, null, null, null, null );
      Assert.Equal( EnclosingCylinderManagementType.Unmanaged, GetCylinder( lPart, out lAxis, out lCenter, out _, out _ ) );
      Assert.True( lAxis == null && lCenter == null );
    }

    [Fact]
    public void UnfoldingKindAndItsRefusedLicensedCalls()
    {
      UnfoldingDocument lUnfolding = new UnfoldingDocument();
      PartDocument lPart = new PartDocument();
      // The Unfoldings facade is read once into a local here, unlike the Parts property, which is
      // read on each use.
      IUnfoldings lUnfoldings = ZalsaNiaDesignHost.Unfoldings;
      Assert.True( lUnfoldings.IsUnfolding( Id( lUnfolding ) ) );
      Assert.False( lUnfoldings.IsUnfolding( Id( lPart ) ) );
      DocumentId lPartId = Id( lPart );
      ElementId lRepresentationId = Id( lPart.DetailedRepresentationEntity );
      // The out targets start as non-empty ids. The lambda writes through these captured locals,
      // so the emptiness check after the refused call can only pass if the call sets the outs to
      // Empty before refusing.
      ElementId lShapeId = lRepresentationId;
      AssertRefused<UnauthorizedAccessException>( () => lUnfoldings.GetPartToUnfold( Id( lUnfolding ), out lPartId, out lRepresentationId, out lShapeId ) );
      Assert.True( lPartId.IsEmpty && lRepresentationId.IsEmpty && lShapeId.IsEmpty );
      // The element count is taken before the refused set so it can be compared afterwards; no
      // local operation may be left behind either.
      int lElements = System.Linq.Enumerable.Count( lUnfolding.Elements );
      Modifying( () => AssertRefused<UnauthorizedAccessException>( () => lUnfoldings.SetPartToUnfold( Id( lUnfolding ), Id( lPart.DetailedRepresentationEntity ), ElementId.Empty ) ) );
      Assert.Equal( lElements, System.Linq.Enumerable.Count( lUnfolding.Elements ) );
      Assert.Empty( lUnfolding.LocalOperations );
    }
  }
}
