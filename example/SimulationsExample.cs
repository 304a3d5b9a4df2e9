using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Cad.Design.DB.Simulations.Operations;
using ZalsaNia.Cad.Design.DB.Simulations.Scenarios;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.TX.Units;
using DBT = ZalsaNia.Cad.Design.DB.Simulations.Tasks;
using DBReal = ZalsaNia.Kernel.DB.Parameters.SmartReal;
using Handle = ZalsaNia.Kernel.DB.Parameters.SmartRealHandle;
using Handles = ZalsaNia.Kernel.DB.Parameters.SmartRealHandleListInElement;

namespace Example
{
  /// <summary>
  /// The CAD side makes a mechanism with two tasks, a scenario and a simulation; the client reads
  /// them back, makes the simulation current and sees a licensed call refused.
  /// </summary>
  internal static class SimulationsExample
  {
    public static void Run()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      RigidGroupDefinitionEntity lGroup = new RigidGroupDefinitionEntity( lAssembly, 0 );
      RevoluteJointDefinitionEntity lJoint = new RevoluteJointDefinitionEntity( lAssembly, 0 );

      DBT.JointsDrivingTaskDefinitionEntity lJointsTask = new DBT.JointsDrivingTaskDefinitionEntity( lAssembly, 0 );
      lJointsTask.InterpolationType = DBT.JointDrivingInterpolationType.Linear;
      lJointsTask.TimeHandles = new Handles( null ) { new Handle( null, UnitType.Duration, new DBReal( 0 ) ), new Handle( null, UnitType.Duration, new DBReal( 2 ) ) };
      DBT.JointDriving lDriving = new DBT.JointDriving( null, lJoint );
      lDriving.DrivingValueHandles = new Handles( null ) { new Handle( null, UnitType.Angle, new DBReal( 0 ) ), new Handle( null, UnitType.Angle, new DBReal( 1.57 ) ) };
      lJointsTask.Drivings = new DBT.JointDrivingListInElement( null ) { lDriving };
      DBT.VisibilityChangeTaskDefinitionEntity lHideTask = new DBT.VisibilityChangeTaskDefinitionEntity( lAssembly, 0 );
      lHideTask.IsHiding = true;
      lHideTask.SetRigidGroups( new EntityList( new Entity[] { lGroup } ) );
      TasksManagementOperation.GetOrCreateManagement( lAssembly ).AddTask( lJointsTask );
      TasksManagementOperation.GetOrCreateManagement( lAssembly ).AddTask( lHideTask );

      ScenarioEntity lScenario = new ScenarioEntity( lAssembly, 0 );
      lScenario.AddTrack( new ScenarioTrack( null, 1, "Arm" ) );
      lScenario.AddTrack( new ScenarioTrack( null, 2, "Cover" ) );
      lScenario.InsertTask( new DBReal( 0 ), lJointsTask ).TrackId = 1;
      lScenario.InsertTask( new DBReal( 2 ), lHideTask ).TrackId = 2;
      lScenario.UpdateDuration();
      ScenariosManagementOperation.GetOrCreateManagement( lAssembly ).AddScenario( lScenario );

      KinematicsSimulationCreation lCreation = new KinematicsSimulationCreation( lAssembly, 0 );
      lCreation.Scenario = lScenario;
      lCreation.Create();

      ISimulations lSimulations = ZalsaNiaDesignHost.Simulations;
      DocumentId lAssemblyId = DocumentsHost.MakeDocumentId( lAssembly );
      foreach ( ElementId lTask in lSimulations.GetTasks( lAssemblyId ) )
      {
        Console.WriteLine( "Task: " + lSimulations.GetTaskType( lTask ) );
      }
      lSimulations.GetJointsDrivingTask( ElementsHost.MakeElementId( lJointsTask ), out JointDrivingType lType, out JointDrivingInterpolationType lInterpolation,
        out List<SmartReal> lTimes, out List<ElementId> lJoints, out List<List<SmartReal>> lValues );
      Console.WriteLine( "Joints task: " + lType + ", " + lInterpolation + ", times [" + string.Join( ", ", lTimes ) + "], values [" + string.Join( ", ", lValues[ 0 ] ) + "]" );

      ElementId lScenarioId = lSimulations.GetScenarios( lAssemblyId )[ 0 ];
      lSimulations.GetScenario( lScenarioId, out List<byte> lTrackIds, out List<string> lTrackNames, out List<ElementId> lTaskIds,
        out List<bool> lIsActives, out List<SmartReal> lStartTimes, out List<byte> lTaskTrackIds );
      Console.WriteLine( "Scenario tracks: " + string.Join( ", ", lTrackNames ) + "; task start times: " + string.Join( ", ", lStartTimes ) );

      ElementId lSimulationId = lSimulations.GetSimulations( lAssemblyId )[ 0 ];
      Console.WriteLine( "Current simulation set: " + !lSimulations.GetCurrentSimulation( lAssemblyId ).IsEmpty );
      ApplicationHost.StartModifying();
      try
      {
        lSimulations.SetCurrentSimulation( lAssemblyId, lSimulationId );
        Console.WriteLine( "Current simulation set: " + !lSimulations.GetCurrentSimulation( lAssemblyId ).IsEmpty );
        lSimulations.CreateKinematicsSimulation( lAssemblyId, ElementId.Empty, lScenarioId, new SmartInteger( 25 ), new SmartInteger( 4 ), true );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "CreateKinematicsSimulation: " + lError.Message );
      }
      ApplicationHost.EndModifying();
    }
  }
}
