/*
 * Reads simulation tasks, scenarios and simulations through the Simulations host facade, and
 * checks that creating or changing them is refused. The constructor gives each test one assembly
 * holding two rigid groups, a revolute joint, a force and one task of each of five kinds, added to
 * the document's tasks management in a fixed order, and the getters must return exactly the values
 * stored there. MakeScenario and MakeSimulation add a scenario and a kinematics simulation when a
 * test needs them. Set and create calls inside Modifying must fail with
 * UnauthorizedAccessException and leave the stored values unchanged, while SetCurrentSimulation
 * inside Modifying succeeds.
 */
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
    /// xUnit creates a new instance of the class for each test, so these fields are a fresh
    /// document and fresh entities every time, and tests that overwrite stored values do not affect
    /// the others.
    /// </summary>
    private readonly AssemblyDocument document = new AssemblyDocument();
    private readonly RigidGroupDefinitionEntity group;
    private readonly RigidGroupDefinitionEntity otherGroup;
    private readonly RevoluteJointDefinitionEntity joint;
    private readonly ForceDefinitionEntity force;
    private readonly DBT.RigidGroupDrivingTaskDefinitionEntity groupTask;
    private readonly DBT.JointsDrivingTaskDefinitionEntity jointsTask;
    private readonly DBT.ForcesDrivingTaskDefinitionEntity forcesTask;
    private readonly DBT.VisibilityChangeTaskDefinitionEntity visibilityTask;
    private readonly DBT.GripChangeTaskDefinitionEntity gripTask;

    /// <summary>
    /// The CAD side's mechanism: two rigid groups, a joint, a force and one task of each kind.
    /// </summary>
    public SimulationsTests()
    {
      group = new RigidGroupDefinitionEntity( document, 0 );
      otherGroup = new RigidGroupDefinitionEntity( document, 0 );
      joint = new RevoluteJointDefinitionEntity( document, 0 );
      force = new ForceDefinitionEntity( document, 0 );

      groupTask = new DBT.RigidGroupDrivingTaskDefinitionEntity( document, 0 );
      groupTask.DrivingType = DBT.RigidGroupDrivingType.Conveyer;
      groupTask.RigidGroup = group;
      groupTask.DrivingFrame = new SmartFrame( new SmartPoint( 1, 2, 3 ), new SmartDirection( 0, 0, 1 ) );
      // Two duration handles, then pairs for each axis: rotations 0.1 to 0.6 and translations 1 to
      // 6. The read test concatenates X, Y and Z to compare each set in one array.
      groupTask.TimeHandles = Handles( UnitType.Duration, 0, 2 );
      groupTask.RotationXHandles = Handles( UnitType.Angle, 0.1, 0.2 );
      groupTask.RotationYHandles = Handles( UnitType.Angle, 0.3, 0.4 );
      groupTask.RotationZHandles = Handles( UnitType.Angle, 0.5, 0.6 );
      groupTask.TranslationXHandles = Handles( UnitType.Length, 1, 2 );
      groupTask.TranslationYHandles = Handles( UnitType.Length, 3, 4 );
      groupTask.TranslationZHandles = Handles( UnitType.Length, 5, 6 );
      // Read back as true, false.
      groupTask.IsCirculars = new BooleanListInElement( null ) { true, false };

      jointsTask = new DBT.JointsDrivingTaskDefinitionEntity( document, 0 );
      jointsTask.DrivingType = DBT.JointDrivingType.Conjoint;
      jointsTask.InterpolationType = DBT.JointDrivingInterpolationType.Linear;
      // Three time handles paired with three joint values 0, 0.5 and 1, read back through
      // lValues.Single().
      jointsTask.TimeHandles = Handles( UnitType.Duration, 0, 1, 3 );
      jointsTask.Drivings = new DBT.JointDrivingListInElement( null ) { new DBT.JointDriving( null, joint ) { DrivingValueHandles = Handles( UnitType.Angle, 0, 0.5, 1 ) } };

      forcesTask = new DBT.ForcesDrivingTaskDefinitionEntity( document, 0 );
      forcesTask.InterpolationType = DBT.ForceDrivingInterpolationType.Hermite;
      forcesTask.TimeHandles = Handles( UnitType.Duration, 0, 4 );
      // Force values use UnitType.Length; the read test compares only the raw 10 and 20.
      forcesTask.Drivings = new DBT.ForceDrivingListInElement( null ) { new DBT.ForceDriving( null, force ) { ValueHandles = Handles( UnitType.Length, 10, 20 ) } };

      visibilityTask = new DBT.VisibilityChangeTaskDefinitionEntity( document, 0 );
      visibilityTask.IsHiding = true;
      // Groups are given with otherGroup first, and the read test expects that same order, so the
      // list keeps insertion order and is not sorted.
      visibilityTask.SetRigidGroups( new EntityList( new Entity[] { otherGroup, group } ) );

      gripTask = new DBT.GripChangeTaskDefinitionEntity( document, 0 );
      gripTask.IsGripping = true;
      gripTask.GrippingRigidGroup = group;
      gripTask.SetGrippedRigidGroups( new EntityList( new Entity[] { otherGroup } ) );

      // Tasks are added in this order, and TasksAreListedWithTheirKinds expects GetTasks to return
      // them in the same order.
      foreach ( DBT.TaskDefinitionEntity lTask in new DBT.TaskDefinitionEntity[] { groupTask, jointsTask, forcesTask, visibilityTask, gripTask } )
      {
        TasksManagementOperation.GetOrCreateManagement( document ).AddTask( lTask );
      }
    }

    /// <summary>
    /// A scenario of two tracks: the group task on track 1 at 0 s, the joints task on track 2 at 1.5 s.
    /// </summary>
    private ScenarioEntity MakeScenario()
    {
      ScenarioEntity lScenario = new ScenarioEntity( document, 0 );
      lScenario.AddTrack( new ScenarioTrack( null, 1, "Arm" ) );
      lScenario.AddTrack( new ScenarioTrack( null, 2, "Gripper" ) );
      // InsertTask returns the scenario entry, and TrackId ties it to a track added above. Only
      // the joints entry is made active, so the read test expects false, true.
      lScenario.InsertTask( new DBReal( 0 ), groupTask ).TrackId = 1;
      ScenarioTaskEntity lEntry = lScenario.InsertTask( new DBReal( 1.5 ), jointsTask );
      lEntry.TrackId = 2;
      lEntry.IsActive = true;
      lScenario.UpdateDuration();
      // Registering with the document's scenario management is what makes GetScenarios list the
      // scenario; before this call the list is empty.
      ScenariosManagementOperation.GetOrCreateManagement( document ).AddScenario( lScenario );
      return lScenario;
    }

    private SimulationEntity MakeSimulation( ScenarioEntity inScenario )
    {
      // The creation operation runs with the given scenario, and its ChildEntity is cast to
      // SimulationEntity, which throws InvalidCastException if the child is of another type.
      KinematicsSimulationCreation lCreation = new KinematicsSimulationCreation( document, 0 );
      lCreation.Scenario = inScenario;
      lCreation.Create();
      return (SimulationEntity)lCreation.ChildEntity;
    }

    /// <summary>
    /// Wraps each value in a handle of the given unit with a null owner; for example
    /// Handles(UnitType.Duration, 0, 2) gives two duration handles, 0 and 2.
    /// </summary>
    private static SmartRealHandleListInElement Handles( UnitType inUnit, params double[] inValues )
    {
      SmartRealHandleListInElement lHandles = new SmartRealHandleListInElement( null );
      lHandles.AddRange( inValues.Select( v => new SmartRealHandle( null, inUnit, new DBReal( v ) ) ) );
      return lHandles;
    }

    /// <summary>
    /// Shorthand so the refusal checks all expect UnauthorizedAccessException.
    /// </summary>
    private static void Refused( Action inAction ) => AssertRefused<UnauthorizedAccessException>( inAction );

    /// <summary>
    /// Turns facade reals into doubles so they can be compared with plain arrays in Assert.Equal.
    /// </summary>
    private static double[] Values( IEnumerable<SmartReal> inValues ) => inValues.Select( v => v.Value ).ToArray();

    [Fact]
    public void TasksAreListedWithTheirKinds()
    {
      // A separate assembly with no tasks gives an empty list rather than an error.
      Assert.Empty( Simulations.GetTasks( Id( new AssemblyDocument() ) ) );
      List<ElementId> lTasks = Simulations.GetTasks( Id( document ) );
      Assert.Equal( new[] { Id( groupTask ), Id( jointsTask ), Id( forcesTask ), Id( visibilityTask ), Id( gripTask ) }, lTasks );
      // Each task id maps to its own kind in order, and a non-task element such as a rigid group
      // gives TaskType.None.
      Assert.Equal( new[] { TaskType.RigidGroupDrivingTask, TaskType.JointsDrivingTask, TaskType.ForcesDrivingTask, TaskType.VisibilityChangeTask, TaskType.GripChangeTask }, lTasks.Select( Simulations.GetTaskType ).ToArray() );
      Assert.Equal( TaskType.None, Simulations.GetTaskType( Id( group ) ) );
    }

    [Fact]
    public void RigidGroupDrivingTaskIsRead()
    {
      Simulations.GetRigidGroupDrivingTask( Id( groupTask ), out RigidGroupDrivingType lType, out ElementId lGroup, out SmartFrame3D lFrame,
        out List<SmartReal> lTimes, out List<SmartReal> lRx, out List<SmartReal> lRy, out List<SmartReal> lRz,
        out List<SmartReal> lTx, out List<SmartReal> lTy, out List<SmartReal> lTz, out List<bool> lCirculars );
      Assert.Equal( RigidGroupDrivingType.Conveyer, lType );
      Assert.Equal( Id( group ), lGroup );
      Assert.Equal( new[] { 1.0, 2, 3 }, new[] { lFrame.Origin.X, lFrame.Origin.Y, lFrame.Origin.Z } );
      Assert.Equal( new[] { 0.0, 2 }, Values( lTimes ) );
      // The rotation lists are concatenated X, Y, Z, so 0.1 to 0.6 also checks that each axis kept
      // its own pair.
      Assert.Equal( new[] { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6 }, Values( lRx.Concat( lRy ).Concat( lRz ) ) );
      Assert.Equal( new[] { 1.0, 2, 3, 4, 5, 6 }, Values( lTx.Concat( lTy ).Concat( lTz ) ) );
      Assert.Equal( new[] { true, false }, lCirculars );
    }

    [Fact]
    public void JointsDrivingTaskIsRead()
    {
      Simulations.GetJointsDrivingTask( Id( jointsTask ), out JointDrivingType lType, out JointDrivingInterpolationType lInterpolation,
        out List<SmartReal> lTimes, out List<ElementId> lJoints, out List<List<SmartReal>> lValues );
      Assert.Equal( JointDrivingType.Conjoint, lType );
      Assert.Equal( JointDrivingInterpolationType.Linear, lInterpolation );
      Assert.Equal( new[] { 0.0, 1, 3 }, Values( lTimes ) );
      Assert.Equal( new[] { Id( joint ) }, lJoints );
      // Single() also requires that there is exactly one joint driving.
      Assert.Equal( new[] { 0.0, 0.5, 1 }, Values( lValues.Single() ) );
    }

    [Fact]
    public void ForcesDrivingTaskIsRead()
    {
      Simulations.GetForcesDrivingTask( Id( forcesTask ), out ForceDrivingInterpolationType lInterpolation,
        out List<SmartReal> lTimes, out List<ElementId> lForces, out List<List<SmartReal>> lValues );
      Assert.Equal( ForceDrivingInterpolationType.Hermite, lInterpolation );
      Assert.Equal( new[] { 0.0, 4 }, Values( lTimes ) );
      Assert.Equal( new[] { Id( force ) }, lForces );
      Assert.Equal( new[] { 10.0, 20 }, Values( lValues.Single() ) );
    }

    [Fact]
    public void VisibilityChangeTaskIsRead()
    {
      Simulations.GetVisibilityChangeTask( Id( visibilityTask ), out bool lIsHiding, out List<ElementId> lGroups );
      Assert.True( lIsHiding );
      // The groups come back in the order they were stored, otherGroup first.
      Assert.Equal( new[] { Id( otherGroup ), Id( group ) }, lGroups );
    }

    [Fact]
    public void GripChangeTaskIsRead()
    {
      Simulations.GetGripChangeTask( Id( gripTask ), out bool lIsGripping, out ElementId lGripping, out List<ElementId> lGripped );
      Assert.True( lIsGripping );
      Assert.Equal( Id( group ), lGripping );
      Assert.Equal( new[] { Id( otherGroup ) }, lGripped );
    }

    [Fact]
    public void OutOfRangeStoredTypesMakeTheGettersThrow()
    {
      // Casting 7 stores a value that is not one of the types the getters accept. Each getter is
      // expected to throw an Exception with the exact messages below; Assert.Throws<Exception>
      // matches only that exact type, not a subclass.
      groupTask.DrivingType = (DBT.RigidGroupDrivingType)7;
      jointsTask.InterpolationType = (DBT.JointDrivingInterpolationType)7;
      forcesTask.InterpolationType = (DBT.ForceDrivingInterpolationType)7;
      Assert.Equal( "Invalid driving type.", Assert.Throws<Exception>( () => Simulations.GetRigidGroupDrivingTask( Id( groupTask ),
        out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _ ) ).Message );
      Assert.Equal( "Invalid interpolation type.", Assert.Throws<Exception>( () => Simulations.GetJointsDrivingTask( Id( jointsTask ),
        out _, out _, out _, out _, out _ ) ).Message );
      Assert.Equal( "Invalid interpolation type.", Assert.Throws<Exception>( () => Simulations.GetForcesDrivingTask( Id( forcesTask ),
        out _, out _, out _, out _ ) ).Message );
    }

    [Fact]
    public void SettingOrCreatingTasksIsRefusedAndChangesNothing()
    {
      DocumentId lDocument = Id( document );
      ElementId lGroup = Id( group );
      // Minimal one-element inputs shared by all ten calls.
      List<SmartReal> lReals = new List<SmartReal> { new SmartReal( 9 ) };
      List<bool> lBools = new List<bool> { true };
      List<ElementId> lGroups = new List<ElementId> { lGroup };
      List<List<SmartReal>> lValues = new List<List<SmartReal>> { lReals };
      SmartFrame3D lFrame = new SmartFrame3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 1, 0, 0 ) );
      Modifying( () =>
      {
        // Each set and create is refused inside Modifying, so the refusal doesn't come from a
        // missing modification.
        Refused( () => Simulations.SetRigidGroupDrivingTask( Id( groupTask ), RigidGroupDrivingType.Direct, lGroup, lFrame, lReals, lReals, lReals, lReals, lReals, lReals, lReals, lBools ) );
        Refused( () => Simulations.CreateRigidGroupDrivingTask( lDocument, RigidGroupDrivingType.Direct, lGroup, lFrame, lReals, lReals, lReals, lReals, lReals, lReals, lReals, lBools ) );
        Refused( () => Simulations.SetJointsDrivingTask( Id( jointsTask ), JointDrivingType.Direct, JointDrivingInterpolationType.None, lReals, new List<ElementId> { Id( joint ) }, lValues ) );
        Refused( () => Simulations.CreateJointsDrivingTask( lDocument, JointDrivingType.Direct, JointDrivingInterpolationType.None, lReals, new List<ElementId> { Id( joint ) }, lValues ) );
        Refused( () => Simulations.SetForcesDrivingTask( Id( forcesTask ), ForceDrivingInterpolationType.None, lReals, new List<ElementId> { Id( force ) }, lValues ) );
        Refused( () => Simulations.CreateForcesDrivingTask( lDocument, ForceDrivingInterpolationType.None, lReals, new List<ElementId> { Id( force ) }, lValues ) );
        Refused( () => Simulations.SetVisibilityChangeTask( Id( visibilityTask ), false, lGroups ) );
        Refused( () => Simulations.CreateVisibilityChangeTask( lDocument, false, lGroups ) );
        Refused( () => Simulations.SetGripChangeTask( Id( gripTask ), false, lGroup, lGroups ) );
        Refused( () => Simulations.CreateGripChangeTask( lDocument, false, lGroup, lGroups ) );
      } );
      // Afterwards there are still five tasks, and each keeps its constructor values, for example
      // Conveyer, frame origin X = 1 and three joint time handles.
      Assert.Equal( 5, Simulations.GetTasks( lDocument ).Count );
      Assert.Equal( DBT.RigidGroupDrivingType.Conveyer, groupTask.DrivingType );
      Assert.Equal( 1.0, groupTask.DrivingFrame.Origin.X );
      Assert.Equal( 3, jointsTask.TimeHandles.Count );
      Assert.Equal( DBT.ForceDrivingInterpolationType.Hermite, forcesTask.InterpolationType );
      Assert.True( visibilityTask.IsHiding );
      Assert.True( gripTask.IsGripping );
    }

    [Fact]
    public void ScenariosAreListedAndRead()
    {
      // No scenario is listed until MakeScenario registers one.
      Assert.Empty( Simulations.GetScenarios( Id( document ) ) );
      ScenarioEntity lScenario = MakeScenario();
      Assert.Equal( new[] { Id( lScenario ) }, Simulations.GetScenarios( Id( document ) ) );
      // The outputs are parallel lists: track ids and names for each track, then task id, active
      // flag, start time and track id for each entry. Here that gives 1/Arm and 2/Gripper, and
      // entries at 0 s on track 1 and 1.5 s on track 2.
      Simulations.GetScenario( Id( lScenario ), out List<byte> lTrackIds, out List<string> lTrackNames, out List<ElementId> lTaskIds,
        out List<bool> lIsActives, out List<SmartReal> lStartTimes, out List<byte> lTaskTrackIds );
      Assert.Equal( new byte[] { 1, 2 }, lTrackIds );
      Assert.Equal( new[] { "Arm", "Gripper" }, lTrackNames );
      Assert.Equal( new[] { Id( groupTask ), Id( jointsTask ) }, lTaskIds );
      Assert.Equal( new[] { false, true }, lIsActives );
      Assert.Equal( new[] { 0.0, 1.5 }, Values( lStartTimes ) );
      Assert.Equal( new byte[] { 1, 2 }, lTaskTrackIds );
    }

    [Fact]
    public void CreatingScenariosOrSimulationsIsRefusedAndChangesNothing()
    {
      DocumentId lDocument = Id( document );
      ScenarioEntity lScenario = MakeScenario();
      Modifying( () =>
      {
        Refused( () => Simulations.CreateScenario( lDocument, new List<byte> { 1 }, new List<string> { "T" },
          new List<ElementId> { Id( gripTask ) }, new List<bool> { true }, new List<SmartReal> { new SmartReal( 0 ) }, new List<byte> { 1 } ) );
        Refused( () => Simulations.CreateKinematicsSimulation( lDocument, ElementId.Empty, Id( lScenario ),
          new SmartInteger( 25 ), new SmartInteger( 4 ), true ) );
      } );
      // Only the scenario made by MakeScenario remains, and no simulation was created.
      Assert.Single( Simulations.GetScenarios( lDocument ) );
      Assert.Empty( Simulations.GetSimulations( lDocument ) );
    }

    [Fact]
    public void SimulationsAreListedAndMadeCurrent()
    {
      DocumentId lDocument = Id( document );
      Assert.Empty( Simulations.GetSimulations( lDocument ) );
      Assert.Equal( ElementId.Empty, Simulations.GetCurrentSimulation( lDocument ) );
      // A simulation entity created directly; there is still no simulations folder, and it is not
      // part of what GetSimulations lists.
      SimulationEntity lLoose = new SimulationEntity( document, 0 );
      // Outside Modifying, SetCurrentSimulation throws InvalidOperationException; inside it, even
      // the loose entity can become current.
      Assert.Throws<InvalidOperationException>( () => Simulations.SetCurrentSimulation( lDocument, Id( lLoose ) ) );
      Assert.Null( SimulationsFolderEntity.GetFolder( document ) );
      Modifying( () => Simulations.SetCurrentSimulation( lDocument, Id( lLoose ) ) );
      Assert.Equal( Id( lLoose ), Simulations.GetCurrentSimulation( lDocument ) );
      // A simulation made through the kinematics creation is listed, and lLoose is not, since the
      // list holds only lSimulation.
      SimulationEntity lSimulation = MakeSimulation( MakeScenario() );
      Assert.Equal( new[] { Id( lSimulation ) }, Simulations.GetSimulations( lDocument ) );
      Modifying( () => Simulations.SetCurrentSimulation( lDocument, Id( lSimulation ) ) );
      Assert.Equal( Id( lSimulation ), Simulations.GetCurrentSimulation( lDocument ) );
    }
  }
}
