/*
 * Tests the host's mechanism automation calls on assemblies built directly through the CAD model.
 * MakeMechanism creates an assembly with two occurrences of one part, turns it into a mechanism
 * and adds a rigid group holding both occurrences, beside the mechanism's ground group. Read calls
 * are checked against the entities they should return, in folder order, and for empty results on
 * plain assemblies. UnmakeMechanism is refused outside Modifying. The licensed creation and
 * editing calls are refused with UnauthorizedAccessException even inside a modification, and they
 * leave both the model and the journal unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Configurations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Forces;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Entities;
using DbReal = ZalsaNia.Kernel.DB.Parameters.SmartReal;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class MechanismsTests : CadTest
  {
    private static IMechanisms Mechanisms => ZalsaNiaDesignHost.Mechanisms;

    /// <summary>
    /// The CAD side: a mechanism with two part occurrences in a rigid group of its own, beside
    /// the ground rigid group.
    /// </summary>
    private static AssemblyDocument MakeMechanism( out RigidGroupDefinitionEntity outGroup, out Entity outFirst, out Entity outSecond )
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      PartDocument lPart = new PartDocument();
      // Unlike the base Include, these inclusions are not positioned; the tests only use their
      // child entities as rigid-group targets.
      outFirst = lAssembly.MakeMechanicalDocumentInclusion( lPart, null, null, false, null, "First" ).ChildEntity;
      outSecond = lAssembly.MakeMechanicalDocumentInclusion( lPart, null, null, false, null, "Second" ).ChildEntity;
      lAssembly.MakeMechanism( false, false, false );
      outGroup = new RigidGroupDefinitionEntity( lAssembly, 0 );
      // The targets are given second then first, and GetRigidGroupConstituents reads them back in
      // that order.
      outGroup.SetTargets( new EntityList( new[] { outSecond, outFirst } ) );
      lAssembly.RigidGroupsManagementOperation.AddRigidGroup( outGroup );
      return lAssembly;
    }

    private static RevoluteJointDefinitionEntity AddRevolute( AssemblyDocument inAssembly, RigidGroupDefinitionEntity inFirst, RigidGroupDefinitionEntity inSecond, bool inHasLimits )
    {
      // Every field gets a fixed value that the tests compare against; the limit angles are always
      // set, but HasLimits decides whether the reader returns them.
      RevoluteJointDefinitionEntity lJoint = new RevoluteJointDefinitionEntity( inAssembly, 0 )
      {
        FirstRigidGroup = inFirst,
        SecondRigidGroup = inSecond,
        Axis = new SmartAxis( new SmartPoint( 1, 2, 3 ), new SmartDirection( 0, 0, 1 ) ),
        Point = new SmartPoint( 1, 2, 5 ),
        IsMultiTurns = true,
        InitialAngle = new DbReal( 0.5 ),
        HasLimits = inHasLimits,
        MinimumAngle = new DbReal( -1 ),
        MaximumAngle = new DbReal( 2 ),
      };
      inAssembly.JointsManagementOperation.AddJoint( lJoint );
      return lJoint;
    }

    [Fact]
    public void MechanismStateFollowsMakeAndUnmake()
    {
      AssemblyDocument lAssembly = MakeMechanism( out _, out _, out _ );
      Assert.False( Mechanisms.IsMechanism( Id( new AssemblyDocument() ) ) );
      Assert.True( Mechanisms.IsMechanism( Id( lAssembly ) ) );

      // Outside a modification the call throws, and the assembly stays a mechanism.
      Assert.Throws<InvalidOperationException>( () => Mechanisms.UnmakeMechanism( Id( lAssembly ) ) );
      Assert.True( Mechanisms.IsMechanism( Id( lAssembly ) ) );

      Modifying( () => Mechanisms.UnmakeMechanism( Id( lAssembly ) ) );
      Assert.False( Mechanisms.IsMechanism( Id( lAssembly ) ) );
      // After unmaking there are no rigid groups, and the joints folder and mechanism stage read
      // back as empty ids.
      Assert.Empty( Mechanisms.GetRigidGroups( Id( lAssembly ) ) );
      Assert.Equal( ElementId.Empty, Mechanisms.GetJointsFolder( Id( lAssembly ) ) );
      Assert.Equal( ElementId.Empty, Mechanisms.GetMechanismStage( Id( lAssembly ) ) );
      Assert.Contains( "UnmakeMechanism", string.Join( "\n", Journaling.Lines ) );

      // On a plain assembly it does nothing.
      Modifying( () => Mechanisms.UnmakeMechanism( Id( lAssembly ) ) );
      Assert.False( Mechanisms.IsMechanism( Id( lAssembly ) ) );
    }

    [Fact]
    public void RigidGroupsAndTheirConstituentsAreRead()
    {
      AssemblyDocument lAssembly = MakeMechanism( out RigidGroupDefinitionEntity lGroup, out Entity lFirst, out Entity lSecond );
      Entity lSubFolder = new Entity( lAssembly, 0 );
      RigidGroupDefinitionEntity lNested = new RigidGroupDefinitionEntity( lAssembly, 0 );
      lSubFolder.AddEntity( lNested );
      // The nested group sits in a subfolder; GetRigidGroups still lists it, after the ground and
      // lGroup.
      lAssembly.RigidGroupsFolderEntity.AddEntity( lSubFolder );

      ElementId lGround = Mechanisms.GetGroundRigidGroup( Id( lAssembly ) );
      Assert.Equal( Id( lAssembly.GroundRigidGroupEntity ), lGround );
      Assert.NotEqual( ElementId.Empty, lGround );
      Assert.Equal( new[] { lGround, Id( lGroup ), Id( lNested ) }, Mechanisms.GetRigidGroups( Id( lAssembly ) ) );
      Assert.Equal( new[] { Id( lSecond ), Id( lFirst ) }, Mechanisms.GetRigidGroupConstituents( Id( lGroup ) ) );
      // The ground group has no constituents of its own.
      Assert.Empty( Mechanisms.GetRigidGroupConstituents( lGround ) );
      Assert.Empty( Mechanisms.GetRigidGroups( Id( new AssemblyDocument() ) ) );
    }

    [Fact]
    public void JointsOfEachKindAreRead()
    {
      AssemblyDocument lAssembly = MakeMechanism( out RigidGroupDefinitionEntity lGroup, out _, out _ );
      RigidGroupDefinitionEntity lGround = (RigidGroupDefinitionEntity) lAssembly.GroundRigidGroupEntity;
      RevoluteJointDefinitionEntity lRevolute = AddRevolute( lAssembly, lGround, lGroup, true );
      PrismaticJointDefinitionEntity lPrismatic = new PrismaticJointDefinitionEntity( lAssembly, 0 )
      {
        FirstRigidGroup = lGroup, SecondRigidGroup = lGround, Direction = new SmartDirection( 1, 0, 0 ),
        InitialDistance = new DbReal( 10 ), HasLimits = true, MinimumDistance = new DbReal( 5 ), MaximumDistance = new DbReal( 20 ),
      };
      CylindricalJointDefinitionEntity lCylindrical = new CylindricalJointDefinitionEntity( lAssembly, 0 )
      {
        FirstRigidGroup = lGround, SecondRigidGroup = lGroup, Axis = new SmartAxis( new SmartPoint( 0, 0, 0 ), new SmartDirection( 0, 1, 0 ) ),
        InitialDistance = new DbReal( 3 ), HasLimits = true, MinimumDistance = new DbReal( 1 ), MaximumDistance = new DbReal( 4 ),
      };
      SphericalJointDefinitionEntity lSpherical = new SphericalJointDefinitionEntity( lAssembly, 0 )
      {
        FirstRigidGroup = lGroup, SecondRigidGroup = lGround, Point = new SmartPoint( 7, 8, 9 ), HasLimits = true,
        FirstDirection = new SmartDirection( 1, 0, 0 ), SecondDirection = new SmartDirection( 0, 1, 0 ), MaximumAngle = new DbReal( 0.25 ),
      };
      // The revolute joint was added by AddRevolute first, and the rest follow in this order;
      // GetJoints returns the same order.
      foreach ( JointDefinitionEntity lJoint in new JointDefinitionEntity[] { lPrismatic, lCylindrical, lSpherical } )
      {
        lAssembly.JointsManagementOperation.AddJoint( lJoint );
      }
      DocumentId lId = Id( lAssembly );

      Assert.Equal( Id( lAssembly.JointsFolderEntity ), Mechanisms.GetJointsFolder( lId ) );
      Assert.Equal( new[] { Id( lRevolute ), Id( lPrismatic ), Id( lCylindrical ), Id( lSpherical ) }, Mechanisms.GetJoints( lId ) );
      Assert.Equal(
        new List<JointType> { JointType.Revolute, JointType.Prismatic, JointType.Cylindrical, JointType.Spherical },
        Mechanisms.GetJoints( lId ).Select( j => Mechanisms.GetJointType( j ) ).ToList() );
      // The rigid groups come back as first then second, as set: the prismatic joint has lGroup
      // first.
      Assert.Equal( new[] { Id( lGroup ), Id( lGround ) }, Mechanisms.GetJointRigidGroups( Id( lPrismatic ) ) );

      Mechanisms.GetRevoluteJoint( Id( lRevolute ), out ElementId lFirst, out ElementId lSecond, out SmartAxis3D lAxis, out SmartPoint3D lPoint, out bool lIsMultiTurns, out SmartReal lInitial, out SmartReal lMinimum, out SmartReal lMaximum );
      // Selected components are compared: origin (1, 2, 3), direction z 1, point z 5, multi-turn
      // on, initial 0.5 and limits -1 and 2.
      Assert.Equal( new object[] { Id( lGround ), Id( lGroup ), 1.0, 2.0, 3.0, 1.0, 5.0, true, 0.5, -1.0, 2.0 },
        new object[] { lFirst, lSecond, lAxis.Origin.X, lAxis.Origin.Y, lAxis.Origin.Z, lAxis.Direction.Z, lPoint.Z, lIsMultiTurns, lInitial.Value, lMinimum.Value, lMaximum.Value } );

      Mechanisms.GetPrismaticJoint( Id( lPrismatic ), out lFirst, out lSecond, out SmartDirection3D lDirection, out lInitial, out lMinimum, out lMaximum );
      Assert.Equal( new object[] { Id( lGroup ), Id( lGround ), 1.0, 10.0, 5.0, 20.0 },
        new object[] { lFirst, lSecond, lDirection.X, lInitial.Value, lMinimum.Value, lMaximum.Value } );

      Mechanisms.GetCylindricalJoint( Id( lCylindrical ), out lFirst, out lSecond, out lAxis, out lInitial, out lMinimum, out lMaximum );
      Assert.Equal( new object[] { Id( lGround ), Id( lGroup ), 1.0, 3.0, 1.0, 4.0 },
        new object[] { lFirst, lSecond, lAxis.Direction.Y, lInitial.Value, lMinimum.Value, lMaximum.Value } );

      Mechanisms.GetSphericalJoint( Id( lSpherical ), out lFirst, out lSecond, out lPoint, out SmartDirection3D lDirection1, out SmartDirection3D lDirection2, out lMaximum );
      Assert.Equal( new object[] { Id( lGroup ), Id( lGround ), 7.0, 9.0, 1.0, 1.0, 0.25 },
        new object[] { lFirst, lSecond, lPoint.X, lPoint.Z, lDirection1.X, lDirection2.Y, lMaximum.Value } );

      AssemblyDocument lPlain = new AssemblyDocument();
      Assert.Empty( Mechanisms.GetJoints( Id( lPlain ) ) );
      Assert.Equal( ElementId.Empty, Mechanisms.GetJointsFolder( Id( lPlain ) ) );
    }

    [Fact]
    public void JointWithoutLimitsGivesNullBoundsAndNonJointHasNoType()
    {
      AssemblyDocument lAssembly = MakeMechanism( out RigidGroupDefinitionEntity lGroup, out _, out _ );
      // The joint links the group to itself and has no limits, which is enough for the reader's
      // null-bound case.
      RevoluteJointDefinitionEntity lJoint = AddRevolute( lAssembly, lGroup, lGroup, false );

      Mechanisms.GetRevoluteJoint( Id( lJoint ), out _, out _, out _, out SmartPoint3D lPoint, out _, out SmartReal lInitial, out SmartReal lMinimum, out SmartReal lMaximum );
      Assert.Equal( 5.0, lPoint.Z );
      Assert.Equal( 0.5, lInitial.Value );
      // MinimumAngle and MaximumAngle were set to -1 and 2, yet both come back null because
      // HasLimits is false.
      Assert.Null( lMinimum );
      Assert.Null( lMaximum );

      // A rigid group and the joints folder are not joints and give JointType.None.
      Assert.Equal( JointType.None, Mechanisms.GetJointType( Id( lGroup ) ) );
      Assert.Equal( JointType.None, Mechanisms.GetJointType( Id( lAssembly.JointsFolderEntity ) ) );
    }

    [Fact]
    public void ForcesConfigurationsAndStageAreRead()
    {
      AssemblyDocument lAssembly = MakeMechanism( out _, out _, out _ );
      ForceDefinitionEntity lForce = new ForceDefinitionEntity( lAssembly, 0 );
      lAssembly.ForcesFolderEntity.AddEntity( lForce );
      ConfigurationEntity lOther = new ConfigurationEntity( lAssembly, 0 );
      lAssembly.ConfigurationsFolderEntity.AddEntity( lOther );
      DocumentId lId = Id( lAssembly );

      Assert.Equal( new[] { Id( lForce ) }, Mechanisms.GetForces( lId ) );
      Assert.Equal( Id( lAssembly.ForcesFolderEntity ), Mechanisms.GetForcesFolder( lId ) );
      ElementId lDesign = Mechanisms.GetDesignConfiguration( lId );
      Assert.NotEqual( ElementId.Empty, lDesign );
      // The design configuration always exists and is listed before the added one.
      Assert.Equal( new[] { lDesign, Id( lOther ) }, Mechanisms.GetConfigurations( lId ) );
      Assert.Equal( Id( lAssembly.MechanismStageOperation ), Mechanisms.GetMechanismStage( lId ) );
      Assert.NotEqual( ElementId.Empty, Mechanisms.GetMechanismStage( lId ) );

      AssemblyDocument lPlain = new AssemblyDocument();
      Assert.Empty( Mechanisms.GetForces( Id( lPlain ) ) );
      Assert.Equal( ElementId.Empty, Mechanisms.GetForcesFolder( Id( lPlain ) ) );
      // Even a plain assembly lists one configuration, while a part document has no mechanism
      // stage.
      Assert.Single( Mechanisms.GetConfigurations( Id( lPlain ) ) );
      Assert.Equal( ElementId.Empty, Mechanisms.GetMechanismStage( Id( new PartDocument() ) ) );
    }

    [Fact]
    public void LicensedCallsAreRefusedAndChangeNothing()
    {
      AssemblyDocument lAssembly = MakeMechanism( out RigidGroupDefinitionEntity lGroup, out Entity lFirst, out Entity lSecond );
      AssemblyDocument lPlain = new AssemblyDocument();
      DocumentId lId = Id( lAssembly );
      ElementId lGround = Id( lAssembly.GroundRigidGroupEntity );
      SmartAxis3D lAxis = new SmartAxis3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 0, 0, 1 ) );
      SmartReal lReal = new SmartReal( 1 );
      // Each call names real ids from this mechanism or the plain assembly.
      List<Action> lCalls = new List<Action>
      {
        () => Mechanisms.MakeMechanism( Id( lPlain ), true, true, true ),
        () => Mechanisms.CreateRigidGroup( lId, new List<ElementId> { Id( lFirst ) }, false ),
        () => Mechanisms.AddRigidGroupConstituent( lGround, Id( lFirst ) ),
        () => Mechanisms.RemoveRigidGroupConstituent( Id( lGroup ), Id( lFirst ) ),
        () => Mechanisms.CreateRevoluteJoint( lId, lGround, Id( lGroup ), lAxis, lAxis.Origin, false, lReal, null, null ),
        () => Mechanisms.CreatePrismaticJoint( lId, lGround, Id( lGroup ), lAxis.Direction, lReal, null, null ),
        () => Mechanisms.CreateCylindricalJoint( lId, lGround, Id( lGroup ), lAxis, lReal, null, null ),
        () => Mechanisms.CreateSphericalJoint( lId, lGround, Id( lGroup ), lAxis.Origin, null, null, null ),
      };

      // All calls run inside one modification, so the refusal is UnauthorizedAccessException
      // rather than the missing-modification error; AssertRefused also checks that no journal line
      // is added.
      Modifying( () => lCalls.ForEach( c => AssertRefused<UnauthorizedAccessException>( c ) ) );

      Assert.False( Mechanisms.IsMechanism( Id( lPlain ) ) );
      // The reads confirm nothing changed: the plain assembly is not a mechanism, the groups and
      // their constituents are as built, and there are no joints.
      Assert.Equal( new[] { lGround, Id( lGroup ) }, Mechanisms.GetRigidGroups( lId ) );
      Assert.Empty( Mechanisms.GetRigidGroupConstituents( lGround ) );
      Assert.Equal( new[] { Id( lSecond ), Id( lFirst ) }, Mechanisms.GetRigidGroupConstituents( Id( lGroup ) ) );
      Assert.Empty( Mechanisms.GetJoints( lId ) );
      Assert.Empty( Journaling.Lines );
    }
  }
}
