// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Operations.
using System.Linq;
using ZalsaNia.Cad.Design.DB.Configurations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Simulations.Scenarios;
using ZalsaNia.Cad.Design.DB.Simulations.Tasks;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Simulations.Operations
{
  public class KinematicsSimulationCreation : Operation
  {
    public KinematicsSimulationCreation( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public ConfigurationEntity Configuration { get; set; }

    public ScenarioEntity Scenario { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartInteger PositionsPerSecond { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartInteger StepsPerPosition { get; set; }

    public bool IsRefreshAuto { get; set; }

    /// <summary>
    /// Files the operation in its document and makes its simulation (its child entity) in the
    /// simulations folder.
    /// </summary>
    public new void Create()
    {
      base.Create();
      ChildEntity = new SimulationEntity( OwnerDocument, 0 );
      SimulationsFolderEntity.GetOrCreateFolder( (AssemblyDocument)OwnerDocument ).AddEntity( ChildEntity );
    }
  }

  public class ScenariosManagementOperation : Operation
  {
    public ScenariosManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// The document's scenarios management; made once, with its scenarios folder as its child.
    /// </summary>
    public static ScenariosManagementOperation GetOrCreateManagement( AssemblyDocument inDocument )
    {
      ScenariosManagementOperation lManagement = inDocument.LocalOperations.OfType<ScenariosManagementOperation>().FirstOrDefault();
      if ( lManagement == null )
      {
        lManagement = new ScenariosManagementOperation( inDocument, 0 );
        lManagement.ChildEntity = new ScenariosFolderEntity( inDocument, 0 );
        lManagement.Create();
      }
      return lManagement;
    }

    /// <summary>
    /// Files the scenario in the scenarios folder.
    /// </summary>
    public void AddScenario( ScenarioEntity inScenario )
    {
      ChildEntity.AddEntity( inScenario );
    }
  }

  public class TasksManagementOperation : Operation
  {
    public TasksManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// The document's tasks management; made once, with its tasks folder as its child.
    /// </summary>
    public static TasksManagementOperation GetOrCreateManagement( AssemblyDocument inDocument )
    {
      TasksManagementOperation lManagement = inDocument.LocalOperations.OfType<TasksManagementOperation>().FirstOrDefault();
      if ( lManagement == null )
      {
        lManagement = new TasksManagementOperation( inDocument, 0 );
        lManagement.ChildEntity = new TasksFolderEntity( inDocument, 0 );
        lManagement.Create();
      }
      return lManagement;
    }

    /// <summary>
    /// Files the task in the tasks folder.
    /// </summary>
    public void AddTask( TaskDefinitionEntity inTask )
    {
      ChildEntity.AddEntity( inTask );
    }
  }
}
