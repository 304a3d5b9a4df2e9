using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Forces;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Cad.Design.DB.Simulations;
using ZalsaNia.Cad.Design.DB.Simulations.Operations;
using ZalsaNia.Cad.Design.DB.Simulations.Scenarios;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.DB;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Frames;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Parameters;
using ZalsaNia.Kernel.TX.Units;
using DBT = ZalsaNia.Cad.Design.DB.Simulations.Tasks;
using DBReal = ZalsaNia.Kernel.DB.Parameters.SmartReal;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class SimulationsTests : CadTest
  {
    private static ISimulations Simulations => ZalsaNiaDesignHost.Simulations;

    /// <summary>
    /// The CAD side's mechanism: a rigid group, a joint, a force and one task of each kind.
    /// </summary>
    private class Mechanism
    {
      public readonly AssemblyDocument Document = new AssemblyDocument();
      public readonly RigidGroupDefinitionEntity Group;
      public readonly RigidGroupDefinitionEntity OtherGroup;
      public readonly RevoluteJointDefinitionEntity Joint;
      public readonly ForceDefinitionEntity Force;
      public readonly DBT.RigidGroupDrivingTaskDefinitionEntity GroupTask;
      public readonly DBT.JointsDrivingTaskDefinitionEntity JointsTask;
      public readonly DBT.ForcesDrivingTaskDefinitionEntity ForcesTask;
      public readonly DBT.VisibilityChangeTaskDefinitionEntity VisibilityTask;
      public readonly DBT.GripChangeTaskDefinitionEntity GripTask;

      public Mechanism()
      {
        Group = new RigidGroupDefinitionEntity( Document, 0 );
        OtherGroup = new RigidGroupDefinitionEntity( Document, 0 );
        Joint = new RevoluteJointDefinitionEntity( Document, 0 );
        Force = new ForceDefinitionEntity( Document, 0 );

        GroupTask = new DBT.RigidGroupDrivingTaskDefinitionEntity( Document, 0 );
        GroupTask.DrivingType = DBT.RigidGroupDrivingType.Conveyer;
        GroupTask.RigidGroup = Group;
        GroupTask.DrivingFrame = new SmartFrame( new SmartPoint( 1, 2, 3 ), new SmartDirection( 0, 0, 1 ) );
        GroupTask.TimeHandles = Handles( UnitType.Duration, 0, 2 );
        GroupTask.RotationXHandles = Handles( UnitType.Angle, 0.1, 0.2 );
        GroupTask.RotationYHandles = Handles( UnitType.Angle, 0.3, 0.4 );
        GroupTask.RotationZHandles = Handles( UnitType.Angle, 0.5, 0.6 );
        GroupTask.TranslationXHandles = Handles( UnitType.Length, 1, 2 );
        GroupTask.TranslationYHandles = Handles( UnitType.Length, 3, 4 );
        GroupTask.TranslationZHandles = Handles( UnitType.Length, 5, 6 );
        GroupTask.IsCirculars = new BooleanListInElement( null ) { true, false };

        JointsTask = new DBT.JointsDrivingTaskDefinitionEntity( Document, 0 );
        JointsTask.DrivingType = DBT.JointDrivingType.Conjoint;
        JointsTask.InterpolationType = DBT.JointDrivingInterpolationType.Linear;
        JointsTask.TimeHandles = Handles( UnitType.Duration, 0, 1, 3 );
        JointsTask.Drivings = new DBT.JointDrivingListInElement( null ) { new DBT.JointDriving( null, Joint ) { DrivingValueHandles = Handles( UnitType.Angle, 0, 0.5, 1 ) } };

        ForcesTask = new DBT.ForcesDrivingTaskDefinitionEntity( Document, 0 );
        ForcesTask.InterpolationType = DBT.ForceDrivingInterpolationType.Hermite;
        ForcesTask.TimeHandles = Handles( UnitType.Duration, 0, 4 );
        ForcesTask.Drivings = new DBT.ForceDrivingListInElement( null ) { new DBT.ForceDriving( null, Force ) { ValueHandles = Handles( UnitType.Length, 10, 20 ) } };

        VisibilityTask = new DBT.VisibilityChangeTaskDefinitionEntity( Document, 0 );
        VisibilityTask.IsHiding = true;
        VisibilityTask.SetRigidGroups( new EntityList( new Entity[] { OtherGroup, Group } ) );

        GripTask = new DBT.GripChangeTaskDefinitionEntity( Document, 0 );
        GripTask.IsGripping = true;
        GripTask.GrippingRigidGroup = Group;
        GripTask.SetGrippedRigidGroups( new EntityList( new Entity[] { OtherGroup } ) );

        DBT.TaskDefinitionEntity[] lTasks = { GroupTask, JointsTask, ForcesTask, VisibilityTask, GripTask };
        foreach ( DBT.TaskDefinitionEntity lTask in lTasks )
        {
          TasksManagementOperation.GetOrCreateManagement( Document ).AddTask( lTask );
        }
      }

      /// <summary>
      /// A scenario of two tracks: the group task on track 1 at 0 s, the joints task on track 2 at 1.5 s.
      /// </summary>
      public ScenarioEntity MakeScenario()
      {
        ScenarioEntity lScenario = new ScenarioEntity( Document, 0 );
        lScenario.AddTrack( new ScenarioTrack( null, 1, "Arm" ) );
        lScenario.AddTrack( new ScenarioTrack( null, 2, "Gripper" ) );
        lScenario.InsertTask( new DBReal( 0 ), GroupTask ).TrackId = 1;
        ScenarioTaskEntity lEntry = lScenario.InsertTask( new DBReal( 1.5 ), JointsTask );
        lEntry.TrackId = 2;
        lEntry.IsActive = true;
        lScenario.UpdateDuration();
        ScenariosManagementOperation.GetOrCreateManagement( Document ).AddScenario( lScenario );
        return lScenario;
      }

      public SimulationEntity MakeSimulation( ScenarioEntity inScenario )
      {
        KinematicsSimulationCreation lCreation = new KinematicsSimulationCreation( Document, 0 );
        lCreation.Scenario = inScenario;
        lCreation.Create();
        return (SimulationEntity)lCreation.ChildEntity;
      }
    }

    private static SmartRealHandleListInElement Handles( UnitType inUnit, params double[] inValues )
    {
      SmartRealHandleListInElement lHandles = new SmartRealHandleListInElement( null );
      lHandles.AddRange( inValues.Select( v => new SmartRealHandle( null, inUnit, new DBReal( v ) ) ) );
      return lHandles;
    }

    private static double[] Values( IEnumerable<SmartReal> inValues ) => inValues.Select( v => v.Value ).ToArray();

    [Fact]
    public void TasksAreListedWithTheirKinds()
    {
      Mechanism lMechanism = new Mechanism();
      Assert.Empty( Simulations.GetTasks( Id( new AssemblyDocument() ) ) );
      List<ElementId> lTasks = Simulations.GetTasks( Id( lMechanism.Document ) );
      Assert.Equal( new[] { Id( lMechanism.GroupTask ), Id( lMechanism.JointsTask ), Id( lMechanism.ForcesTask ), Id( lMechanism.VisibilityTask ), Id( lMechanism.GripTask ) }, lTasks );
      Assert.Equal( new[] { TaskType.RigidGroupDrivingTask, TaskType.JointsDrivingTask, TaskType.ForcesDrivingTask, TaskType.VisibilityChangeTask, TaskType.GripChangeTask }, lTasks.Select( Simulations.GetTaskType ).ToArray() );
      Assert.Equal( TaskType.None, Simulations.GetTaskType( Id( lMechanism.Group ) ) );
    }

    [Fact]
    public void RigidGroupDrivingTaskIsRead()
    {
      Mechanism lMechanism = new Mechanism();
      Simulations.GetRigidGroupDrivingTask( Id( lMechanism.GroupTask ), out RigidGroupDrivingType lType, out ElementId lGroup, out SmartFrame3D lFrame,
        out List<SmartReal> lTimes, out List<SmartReal> lRx, out List<SmartReal> lRy, out List<SmartReal> lRz,
        out List<SmartReal> lTx, out List<SmartReal> lTy, out List<SmartReal> lTz, out List<bool> lCirculars );
      Assert.Equal( RigidGroupDrivingType.Conveyer, lType );
      Assert.Equal( Id( lMechanism.Group ), lGroup );
      Assert.Equal( new[] { 1.0, 2, 3 }, new[] { lFrame.Origin.X, lFrame.Origin.Y, lFrame.Origin.Z } );
      Assert.Equal( new[] { 0.0, 2 }, Values( lTimes ) );
      Assert.Equal( new[] { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6 }, Values( lRx.Concat( lRy ).Concat( lRz ) ) );
      Assert.Equal( new[] { 1.0, 2, 3, 4, 5, 6 }, Values( lTx.Concat( lTy ).Concat( lTz ) ) );
      Assert.Equal( new[] { true, false }, lCirculars );
    }

    [Fact]
    public void JointsDrivingTaskIsRead()
    {
      Mechanism lMechanism = new Mechanism();
      Simulations.GetJointsDrivingTask( Id( lMechanism.JointsTask ), out JointDrivingType lType, out JointDrivingInterpolationType lInterpolation,
        out List<SmartReal> lTimes, out List<ElementId> lJoints, out List<List<SmartReal>> lValues );
      Assert.Equal( JointDrivingType.Conjoint, lType );
      Assert.Equal( JointDrivingInterpolationType.Linear, lInterpolation );
      Assert.Equal( new[] { 0.0, 1, 3 }, Values( lTimes ) );
      Assert.Equal( new[] { Id( lMechanism.Joint ) }, lJoints );
      Assert.Equal( new[] { 0.0, 0.5, 1 }, Values( lValues.Single() ) );
    }

    [Fact]
    public void ForcesDrivingTaskIsRead()
    {
      Mechanism lMechanism = new Mechanism();
      Simulations.GetForcesDrivingTask( Id( lMechanism.ForcesTask ), out ForceDrivingInterpolationType lInterpolation,
        out List<SmartReal> lTimes, out List<ElementId> lForces, out List<List<SmartReal>> lValues );
      Assert.Equal( ForceDrivingInterpolationType.Hermite, lInterpolation );
      Assert.Equal( new[] { 0.0, 4 }, Values( lTimes ) );
      Assert.Equal( new[] { Id( lMechanism.Force ) }, lForces );
      Assert.Equal( new[] { 10.0, 20 }, Values( lValues.Single() ) );
    }

    [Fact]
    public void VisibilityChangeTaskIsRead()
    {
      Mechanism lMechanism = new Mechanism();
      Simulations.GetVisibilityChangeTask( Id( lMechanism.VisibilityTask ), out bool lIsHiding, out List<ElementId> lGroups );
      Assert.True( lIsHiding );
      Assert.Equal( new[] { Id( lMechanism.OtherGroup ), Id( lMechanism.Group ) }, lGroups );
    }

    [Fact]
    public void GripChangeTaskIsRead()
    {
      Mechanism lMechanism = new Mechanism();
      Simulations.GetGripChangeTask( Id( lMechanism.GripTask ), out bool lIsGripping, out ElementId lGripping, out List<ElementId> lGripped );
      Assert.True( lIsGripping );
      Assert.Equal( Id( lMechanism.Group ), lGripping );
      Assert.Equal( new[] { Id( lMechanism.OtherGroup ) }, lGripped );
    }

    [Fact]
    public void OutOfRangeStoredTypesMakeTheGettersThrow()
    {
      Mechanism lMechanism = new Mechanism();
      lMechanism.GroupTask.DrivingType = (DBT.RigidGroupDrivingType)7;
      lMechanism.JointsTask.InterpolationType = (DBT.JointDrivingInterpolationType)7;
      lMechanism.ForcesTask.InterpolationType = (DBT.ForceDrivingInterpolationType)7;
      Assert.Equal( "Invalid driving type.", Assert.Throws<Exception>( () => Simulations.GetRigidGroupDrivingTask( Id( lMechanism.GroupTask ),
        out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _ ) ).Message );
      Assert.Equal( "Invalid interpolation type.", Assert.Throws<Exception>( () => Simulations.GetJointsDrivingTask( Id( lMechanism.JointsTask ),
        out _, out _, out _, out _, out _ ) ).Message );
      Assert.Equal( "Invalid interpolation type.", Assert.Throws<Exception>( () => Simulations.GetForcesDrivingTask( Id( lMechanism.ForcesTask ),
        out _, out _, out _, out _ ) ).Message );
    }

    [Fact]
    public void SettingOrCreatingTasksIsRefusedAndChangesNothing()
    {
      Mechanism lMechanism = new Mechanism();
      DocumentId lDocument = Id( lMechanism.Document );
      ElementId lGroup = Id( lMechanism.Group );
      List<SmartReal> lReals = new List<SmartReal> { new SmartReal( 9 ) };
      List<bool> lBools = new List<bool> { true };
      List<ElementId> lJoints = new List<ElementId> { Id( lMechanism.Joint ) };
      List<ElementId> lForces = new List<ElementId> { Id( lMechanism.Force ) };
      List<List<SmartReal>> lValues = new List<List<SmartReal>> { lReals };
      List<ElementId> lGroups = new List<ElementId> { lGroup };
      SmartFrame3D lFrame = new SmartFrame3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 1, 0, 0 ) );
      Modifying( () =>
      {
        AssertRefused<UnauthorizedAccessException>( () => Simulations.SetRigidGroupDrivingTask( Id( lMechanism.GroupTask ), RigidGroupDrivingType.Direct, lGroup, lFrame, lReals, lReals, lReals, lReals, lReals, lReals, lReals, lBools ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateRigidGroupDrivingTask( lDocument, RigidGroupDrivingType.Direct, lGroup, lFrame, lReals, lReals, lReals, lReals, lReals, lReals, lReals, lBools ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.SetJointsDrivingTask( Id( lMechanism.JointsTask ), JointDrivingType.Direct, JointDrivingInterpolationType.None, lReals, lJoints, lValues ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateJointsDrivingTask( lDocument, JointDrivingType.Direct, JointDrivingInterpolationType.None, lReals, lJoints, lValues ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.SetForcesDrivingTask( Id( lMechanism.ForcesTask ), ForceDrivingInterpolationType.None, lReals, lForces, lValues ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateForcesDrivingTask( lDocument, ForceDrivingInterpolationType.None, lReals, lForces, lValues ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.SetVisibilityChangeTask( Id( lMechanism.VisibilityTask ), false, lGroups ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateVisibilityChangeTask( lDocument, false, lGroups ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.SetGripChangeTask( Id( lMechanism.GripTask ), false, lGroup, lGroups ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateGripChangeTask( lDocument, false, lGroup, lGroups ) );
      } );
      Assert.Equal( 5, Simulations.GetTasks( lDocument ).Count );
      Assert.Equal( DBT.RigidGroupDrivingType.Conveyer, lMechanism.GroupTask.DrivingType );
      Assert.Equal( 1.0, lMechanism.GroupTask.DrivingFrame.Origin.X );
      Assert.Equal( 3, lMechanism.JointsTask.TimeHandles.Count );
      Assert.Equal( DBT.ForceDrivingInterpolationType.Hermite, lMechanism.ForcesTask.InterpolationType );
      Assert.True( lMechanism.VisibilityTask.IsHiding );
      Assert.True( lMechanism.GripTask.IsGripping );
    }

    [Fact]
    public void ScenariosAreListedAndRead()
    {
      Mechanism lMechanism = new Mechanism();
      Assert.Empty( Simulations.GetScenarios( Id( lMechanism.Document ) ) );
      ScenarioEntity lScenario = lMechanism.MakeScenario();
      Assert.Equal( new[] { Id( lScenario ) }, Simulations.GetScenarios( Id( lMechanism.Document ) ) );
      Simulations.GetScenario( Id( lScenario ), out List<byte> lTrackIds, out List<string> lTrackNames, out List<ElementId> lTaskIds,
        out List<bool> lIsActives, out List<SmartReal> lStartTimes, out List<byte> lTaskTrackIds );
      Assert.Equal( new byte[] { 1, 2 }, lTrackIds );
      Assert.Equal( new[] { "Arm", "Gripper" }, lTrackNames );
      Assert.Equal( new[] { Id( lMechanism.GroupTask ), Id( lMechanism.JointsTask ) }, lTaskIds );
      Assert.Equal( new[] { false, true }, lIsActives );
      Assert.Equal( new[] { 0.0, 1.5 }, Values( lStartTimes ) );
      Assert.Equal( new byte[] { 1, 2 }, lTaskTrackIds );
    }

    [Fact]
    public void CreatingScenariosOrSimulationsIsRefusedAndChangesNothing()
    {
      Mechanism lMechanism = new Mechanism();
      DocumentId lDocument = Id( lMechanism.Document );
      ScenarioEntity lScenario = lMechanism.MakeScenario();
      Modifying( () =>
      {
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateScenario( lDocument, new List<byte> { 1 }, new List<string> { "T" },
          new List<ElementId> { Id( lMechanism.GripTask ) }, new List<bool> { true }, new List<SmartReal> { new SmartReal( 0 ) }, new List<byte> { 1 } ) );
        AssertRefused<UnauthorizedAccessException>( () => Simulations.CreateKinematicsSimulation( lDocument, ElementId.Empty, Id( lScenario ),
          new SmartInteger( 25 ), new SmartInteger( 4 ), true ) );
      } );
      Assert.Single( Simulations.GetScenarios( lDocument ) );
      Assert.Empty( Simulations.GetSimulations( lDocument ) );
    }

    [Fact]
    public void SimulationsAreListedAndMadeCurrent()
    {
      Mechanism lMechanism = new Mechanism();
      DocumentId lDocument = Id( lMechanism.Document );
      Assert.Empty( Simulations.GetSimulations( lDocument ) );
      Assert.Equal( ElementId.Empty, Simulations.GetCurrentSimulation( lDocument ) );
      SimulationEntity lSimulation = lMechanism.MakeSimulation( lMechanism.MakeScenario() );
      Assert.Equal( new[] { Id( lSimulation ) }, Simulations.GetSimulations( lDocument ) );
      Assert.Throws<InvalidOperationException>( () => Simulations.SetCurrentSimulation( lDocument, Id( lSimulation ) ) );
      Assert.Equal( ElementId.Empty, Simulations.GetCurrentSimulation( lDocument ) );
      Modifying( () => Simulations.SetCurrentSimulation( lDocument, Id( lSimulation ) ) );
      Assert.Equal( Id( lSimulation ), Simulations.GetCurrentSimulation( lDocument ) );
    }

    [Fact]
    public void SettingTheCurrentSimulationMakesTheFolderWhenNeeded()
    {
      Mechanism lMechanism = new Mechanism();
      SimulationEntity lSimulation = new SimulationEntity( lMechanism.Document, 0 );
      Modifying( () => Simulations.SetCurrentSimulation( Id( lMechanism.Document ), Id( lSimulation ) ) );
      Assert.Equal( Id( lSimulation ), Simulations.GetCurrentSimulation( Id( lMechanism.Document ) ) );
    }
  }
}
