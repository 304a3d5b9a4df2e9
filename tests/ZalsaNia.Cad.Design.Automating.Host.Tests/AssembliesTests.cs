/*
 * Exercises the assembly automation host, reached through ZalsaNiaDesignHost.Assemblies, against
 * the stub CAD documents. Each test gets a fresh assembly that includes one part twice and one
 * sub-assembly once, and it talks to the host only through the ElementId and DocumentId values
 * that Id gives. Reads can be made at any time. Writes that should succeed are wrapped in
 * Modifying, and the same writes made outside it are expected to throw InvalidOperationException
 * and keep the earlier state. Calls that need a licence are expected to be refused with the
 * exception that the stub licence manager throws for every module, and to leave no trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Collisions;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Families.Documents;
using ZalsaNia.Kernel.DB.Families.Drivers;
using ZalsaNia.Kernel.DB.Families.Parameters;
using ZalsaNia.Kernel.DB.Functions;
using ZalsaNia.Kernel.DB.Properties;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class AssembliesTests : CadTest
  {
    private static IAssemblies Assemblies => ZalsaNiaDesignHost.Assemblies;

    /// <summary>
    /// xUnit builds a new test object for each test, so these documents and the inclusions made
    /// from them are never shared between tests.
    /// </summary>
    private readonly PartDocument part = new PartDocument();

    private readonly AssemblyDocument subAssembly = new AssemblyDocument();

    private readonly AssemblyDocument assembly = new AssemblyDocument();

    private readonly InclusionOperation first;

    private readonly InclusionOperation second;

    private readonly InclusionOperation third;

    /// <summary>
    /// The CAD program's side: an assembly that includes the part twice and the sub-assembly once.
    /// </summary>
    public AssembliesTests()
    {
      // GetParts is expected to list the occurrences in the order of these calls. Including the
      // part twice gives two occurrences with the same definition, which lets later checks tell
      // one occurrence from the other.
      first = Include( assembly, part, null, "P1" );
      second = Include( assembly, part, null, "P2" );
      third = Include( assembly, subAssembly, null, "S1" );
    }

    /// <summary>
    /// An inclusion and the occurrence it makes are distinct elements with distinct ids. This gives
    /// the occurrence's id, for calls that want a node rather than the inclusion.
    /// </summary>
    private ElementId Occurrence( InclusionOperation inInclusion ) => Id( inInclusion.Occurrence );

    [Fact]
    public void ContentsListOccurrencesWithTheirKindsAndDefinitions()
    {
      Assert.True( Assemblies.IsAssembly( Id( assembly ) ) );
      Assert.False( Assemblies.IsAssembly( Id( part ) ) );
      Assert.Equal( new[] { Occurrence( first ), Occurrence( second ), Occurrence( third ) }, Assemblies.GetParts( Id( assembly ) ) );

      Assert.True( Assemblies.IsInclusion( Id( first ) ) );
      // The inclusion's own id is not taken for an occurrence. Likewise, the third inclusion's id
      // is rejected below as a part occurrence.
      Assert.False( Assemblies.IsInclusion( Occurrence( first ) ) );
      Assert.True( Assemblies.IsPartOccurrence( Occurrence( second ) ) );
      Assert.False( Assemblies.IsPartOccurrence( Occurrence( third ) ) );
      Assert.False( Assemblies.IsPartOccurrence( Id( third ) ) );
      Assert.True( Assemblies.IsAssemblyOccurrence( Occurrence( third ) ) );
      Assert.False( Assemblies.IsAssemblyOccurrence( Occurrence( first ) ) );

      // The definition reads the same from the occurrence as from its inclusion's id: the included
      // document.
      Assert.Equal( Id( part ), Assemblies.GetOccurrenceDefinition( Occurrence( second ) ) );
      Assert.Equal( Id( subAssembly ), Assemblies.GetOccurrenceDefinition( Occurrence( third ) ) );
      Assert.Equal( Id( subAssembly ), Assemblies.GetInclusionDefinitionDocument( Id( third ) ) );
      Assert.Equal( Occurrence( second ), Assemblies.GetInclusionChildOccurrence( Id( second ) ) );
    }

    [Fact]
    public void FamilyInclusionGivesItsCodeAndDrivers()
    {
      FamilyDocument lFamily = new FamilyDocument { InstanceDocument = new PartDocument() };
      // The drivers added here, Length 10.0 and Width 5.0, are expected back by name and value, in
      // this order.
      lFamily.Drivers.Add( new BasisInstanceDriverValue { DriverName = "Length", DriverValue = new Kernel.DB.SmartObjects.SmartObject( 10.0 ) } );
      lFamily.Drivers.Add( new BasisInstanceDriverValue { DriverName = "Width", DriverValue = new Kernel.DB.SmartObjects.SmartObject( 5.0 ) } );
      SmartFamily lSmartFamily = new DependenceBasicSmartFamily( null, lFamily );
      Kernel.DB.Families.InstanceMaker lMaker = assembly.MakeInstanceMaker( lSmartFamily, new BasicSmartCode( null, "A-10" ), lFamily.MakeDefaultDriverValues( assembly ), false, true, out DesignDocument lInstance );
      // The instance document handed out is expected to be the family's own InstanceDocument
      // object.
      Assert.Same( lFamily.InstanceDocument, lInstance );
      InclusionOperation lInclusion = Include( assembly, lInstance, lMaker, "F1" );

      Assemblies.GetInclusionCodeAndDrivers( Id( lInclusion ), out string lCode, out List<string> lNames, out List<SmartObject> lValues );
      // A-10 is the Code of the BasicSmartCode given to the maker. The stub InstanceMaker gives a
      // Code only when its smart code is a BasicSmartCode.
      Assert.Equal( "A-10", lCode );
      Assert.Equal( new[] { "Length", "Width" }, lNames );
      Assert.Equal( new object[] { 10.0, 5.0 }, lValues.Select( v => v.Value ) );

      // This maker has no smart code and no driver values. The host is then expected to give null
      // for the code and for both lists, not empty lists.
      Kernel.DB.Families.InstanceMaker lBare = assembly.MakeInstanceMaker( lSmartFamily, null, null, false, true, out lInstance );
      Assemblies.GetInclusionCodeAndDrivers( Id( Include( assembly, lInstance, lBare, "F2" ) ), out lCode, out lNames, out lValues );
      Assert.Null( lCode );
      Assert.Null( lNames );
      Assert.Null( lValues );
    }

    [Fact]
    public void LicensedCallsAreRefusedAndChangeNothing()
    {
      // These counts are taken before the refused calls, to show afterwards that none of them
      // added an operation or an element.
      int lOperations = assembly.LocalOperations.Count;
      int lElements = assembly.Elements.Count();
      SmartFrame3D lFrame = new SmartFrame3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 0, 0, 1 ) );
      SmartReal lReal = new SmartReal( 1 );
      List<string> lNames = new List<string> { "Length" };
      List<SmartObject> lValues = new List<SmartObject> { new SmartObject( 2.0 ) };
      // Each call needs a licence. Their arguments only have to be well formed, since every call
      // is expected to be refused.
      Action[] lCalls =
      {
        () => Assemblies.CreatePositioning( Id( assembly ) ),
        () => Assemblies.CreateInclusion( Id( assembly ), ElementId.Empty, "P3", Id( part ), null, null, null, true, ElementId.Empty, ElementId.Empty, false, false, false, false, new Transform3D(), false ),
        () => Assemblies.SetInclusionCodeAndDrivers( Id( first ), "B", lNames, lValues ),
        () => Assemblies.RedirectInclusion( Id( first ), Id( subAssembly ) ),
        () => Assemblies.RedirectInclusionWithCodeAndDrivers( Id( first ), Id( subAssembly ), "B", lNames, lValues ),
        () => Assemblies.TransformInclusion( Id( first ), new Transform3D() ),
        () => Assemblies.CreateFrameOnFrameConstraint( ElementId.Empty, lFrame, lFrame, lReal, false, lReal, false, lReal, false, lReal, false, false ),
        () => Assemblies.CreateFrameOnFrameConstraintWithXYOffsets( ElementId.Empty, lFrame, lFrame, lReal, false, lReal, false, lReal, false, lReal, false, lReal, false, lReal, false, false ),
      };
      // The calls run inside Modifying, so a refusal here cannot be the InvalidOperationException
      // that other tests get outside it; the exception must be UnauthorizedAccessException.
      Modifying( () =>
      {
        foreach ( Action lCall in lCalls )
        {
          AssertRefused<UnauthorizedAccessException>( lCall );
        }
      } );
      // A refused call leaves no journal line and no new operation or element. The first inclusion
      // still points at the part despite the two refused redirections.
      Assert.Empty( Kernel.Automating.Host.Journaling.Lines );
      Assert.Equal( lOperations, assembly.LocalOperations.Count );
      Assert.Equal( lElements, assembly.Elements.Count() );
      Assert.Equal( Id( part ), Assemblies.GetInclusionDefinitionDocument( Id( first ) ) );
    }

    [Fact]
    public void CollisionsManagementIsSetOnceAndCleared()
    {
      // The management ends up set to this design representation. The detailed one is used only in
      // the first call, which the second call overwrites.
      ElementId lRepresentation = Id( assembly.DesignRepresentationEntity );
      // Before any setting, the management reads as an empty id with every flag false.
      Assemblies.GetCollisionsManagement( Id( assembly ), out ElementId lId, out bool lIntersections, out bool lThreading, out bool lRefresh );
      Assert.Equal( ElementId.Empty, lId );
      Assert.False( lIntersections || lThreading || lRefresh || Assemblies.IsCollisionsManagementCheckingMechanisms( Id( assembly ) ) );

      // Outside Modifying the setting throws and creates no management operation.
      Assert.Throws<InvalidOperationException>( () => Assemblies.SetCollisionsManagement( Id( assembly ), lRepresentation, true, true, true ) );
      Assert.Null( CollisionsManagementOperation.GetManagement( assembly ) );

      Modifying( () =>
      {
        // With two settings in one Modifying, the second replaces the first. One operation and one
        // collisions folder result, and the read gives the second call's values: intersections
        // true, threading false, refresh true.
        Assemblies.SetCollisionsManagement( Id( assembly ), Id( assembly.DetailedRepresentationEntity ), false, false, false );
        Assemblies.SetCollisionsManagement( Id( assembly ), lRepresentation, true, false, true );
        Assemblies.SetCollisionsManagementCheckingMechanisms( Id( assembly ), true );
      } );
      Assert.Single( assembly.LocalOperations.OfType<CollisionsManagementOperation>() );
      Assert.Single( assembly.Elements.OfType<CollisionsFolderEntity>() );
      Assemblies.GetCollisionsManagement( Id( assembly ), out lId, out lIntersections, out lThreading, out lRefresh );
      Assert.Equal( new object[] { lRepresentation, true, false, true }, new object[] { lId, lIntersections, lThreading, lRefresh } );
      Assert.True( Assemblies.IsCollisionsManagementCheckingMechanisms( Id( assembly ) ) );

      // Outside Modifying, even turning the check off throws, and the check stays on.
      Assert.Throws<InvalidOperationException>( () => Assemblies.SetCollisionsManagementCheckingMechanisms( Id( assembly ), false ) );
      Assert.True( Assemblies.IsCollisionsManagementCheckingMechanisms( Id( assembly ) ) );

      // An empty representation id turns the management off whatever the flags are: both the
      // operation and its folder are removed.
      Modifying( () => Assemblies.SetCollisionsManagement( Id( assembly ), ElementId.Empty, true, true, true ) );
      Assert.Null( CollisionsManagementOperation.GetManagement( assembly ) );
      Assert.Null( CollisionsFolderEntity.GetFolder( assembly ) );
      Assemblies.GetCollisionsManagement( Id( assembly ), out lId, out lIntersections, out lThreading, out lRefresh );
      Assert.Equal( ElementId.Empty, lId );

      // With the management off, there is nothing to check the mechanisms on.
      Modifying( () => Assemblies.SetCollisionsManagementCheckingMechanisms( Id( assembly ), true ) );
      Assert.False( Assemblies.IsCollisionsManagementCheckingMechanisms( Id( assembly ) ) );
      Assert.Null( CollisionsManagementOperation.GetManagement( assembly ) );
    }

    [Fact]
    public void OccurrenceGivesTheSameImageOfItsDefinitionsPublishing()
    {
      Entity lPublishing = new Entity( part, 0 ) { Name = "Hole" };
      ElementId lImage = Assemblies.GetOccurrencePublishing( Occurrence( first ), Id( lPublishing ) );
      // The image is an id in the assembly's document, not the publishing's own id in the part.
      Assert.False( lImage.IsEmpty );
      Assert.Equal( Id( assembly ).Number, lImage.DocumentNumber );
      // The same occurrence and publishing give the same image on every call, while the other
      // occurrence of the same part gets its own image.
      Assert.Equal( lImage, Assemblies.GetOccurrencePublishing( Occurrence( first ), Id( lPublishing ) ) );
      Assert.NotEqual( lImage, Assemblies.GetOccurrencePublishing( Occurrence( second ), Id( lPublishing ) ) );
      // A publishing from a document that is not the occurrence's definition gives ElementId.Empty
      // rather than an exception.
      Assert.Equal( ElementId.Empty, Assemblies.GetOccurrencePublishing( Occurrence( first ), Id( new Entity( subAssembly, 0 ) ) ) );
    }

    [Fact]
    public void OccurrencePassesItsFunctionsToTheAssembly()
    {
      // The part holds two provided-function folders, but only Drill is passed, so Tap must not
      // appear among the inherited functions.
      ProvidedFunctionPublishingsFolderEntity lDrill = new ProvidedFunctionPublishingsFolderEntity( part, 0 ) { Name = "Drill" };
      new ProvidedFunctionPublishingsFolderEntity( part, 0 ) { Name = "Tap" };
      ElementId lOperation = Assemblies.InheritOccurrenceFunctions( Occurrence( first ), new List<ElementId> { Id( lDrill ) } );
      // The returned id is an operation filed in the assembly's local operations, found again
      // through ElementsHost.
      Assert.Contains( Kernel.Automating.Host.ElementsHost.FindElement( lOperation ), assembly.LocalOperations );

      Assemblies.GetFunctionsInheritingOperation( lOperation, out ElementId lOccurrence, out List<ElementId> lFunctions, out List<ElementId> lChildren );
      Assert.Equal( Occurrence( first ), lOccurrence );
      Assert.Equal( new[] { Id( lDrill ) }, lFunctions );
      // Inheriting makes exactly one child, a FunctionPublishingsFolderEntity in the assembly's
      // document, not in the part.
      Assert.IsType<FunctionPublishingsFolderEntity>( Kernel.Automating.Host.ElementsHost.FindElement( Assert.Single( lChildren ) ) );
      Assert.Equal( Id( assembly ).Number, lChildren[ 0 ].DocumentNumber );
    }

    [Fact]
    public void PartOccurrenceIsDerivedForModification()
    {
      // Deriving makes a new part document based on the part and redirects only this occurrence.
      // The second occurrence of the same part keeps the original definition.
      DocumentId lDerived = Assemblies.DerivePartForModification( Occurrence( first ), true );
      PartDocument lDocument = Assert.IsType<PartDocument>( Kernel.Automating.Host.DocumentsHost.FindDocument( lDerived ) );
      Assert.Same( part, lDocument.DerivationOperation.BaseDocument );
      Assert.Equal( lDerived, Assemblies.GetOccurrenceDefinition( Occurrence( first ) ) );
      Assert.Equal( Id( part ), Assemblies.GetOccurrenceDefinition( Occurrence( second ) ) );

      // A part occurrence that no inclusion of this assembly made: its assemblies are derived too.
      PartEntity lNested = new PartEntity( assembly, 0 ) { OccurrenceInfo = new OccurrenceInfo { DefinitionDocument = part } };
      lDerived = Assemblies.DerivePartForModification( Id( lNested ), false );
      lDocument = Assert.IsType<PartDocument>( Kernel.Automating.Host.DocumentsHost.FindDocument( lDerived ) );
      Assert.Same( part, lDocument.DerivationOperation.BaseDocument );
    }

    [Fact]
    public void NodeBomIndexAndPropertiesAreRead()
    {
      // The BOM index is text. A second setting made outside Modifying throws and keeps "12".
      Modifying( () => Assemblies.SetNodeBomIndex( Occurrence( first ), "12" ) );
      Assert.Equal( "12", Assemblies.GetNodeBomIndex( Occurrence( first ) ) );
      Assert.Throws<InvalidOperationException>( () => Assemblies.SetNodeBomIndex( Occurrence( first ), "13" ) );
      Assert.Equal( "12", Assemblies.GetNodeBomIndex( Occurrence( first ) ) );

      ( (NodeEntity) first.Occurrence ).OccurrenceProperties = new[]
      {
        new PropertyWithDefinition { Id = new Kernel.SX.Gun( "Pdm", "Code" ), Value = new Kernel.TX.Properties.Property( "C-1" ) },
        new PropertyWithDefinition { Id = new Kernel.SX.Gun( "Bom", "Mass" ), Value = new Kernel.TX.Properties.Property( 2.5 ) },
      };
      // The properties are set directly on the occurrence's NodeEntity. Definitions come back as
      // domain and name in the array's order, with the values in the same order.
      Assemblies.GetNodeProperties( Occurrence( first ), out List<PropertyDefinition> lDefinitions, out List<Property> lValues );
      Assert.Equal( new[] { "Pdm/Code", "Bom/Mass" }, lDefinitions.Select( d => d.Domain + "/" + d.Name ) );
      Assert.Equal( new object[] { "C-1", 2.5 }, lValues.Select( v => v.Value ) );
      Assemblies.GetNodeProperties( Occurrence( second ), out lDefinitions, out lValues );
      // An occurrence with no properties gives an empty list; Assert.Empty requires it to be
      // non-null, unlike the null lists of the bare family inclusion.
      Assert.Empty( lDefinitions );
    }
  }
}
