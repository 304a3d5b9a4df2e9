// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Operations.
using System;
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
    public KinematicsSimulationCreation(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public ConfigurationEntity Configuration { get; set; }

    public ScenarioEntity Scenario { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartInteger PositionsPerSecond { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartInteger StepsPerPosition { get; set; }

    public bool IsRefreshAuto { get; set; }

    public void Create()
    {
      throw new NotImplementedException();
    }

    public Entity ChildEntity { get; set; }
  }

  public class ScenariosManagementOperation : Operation
  {
    public ScenariosManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static ScenariosManagementOperation GetOrCreateManagement(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public void AddScenario(ScenarioEntity inScenario)
    {
      throw new NotImplementedException();
    }
  }

  public class TasksManagementOperation : Operation
  {
    public TasksManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static TasksManagementOperation GetOrCreateManagement(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public void AddTask(TaskDefinitionEntity inTask)
    {
      throw new NotImplementedException();
    }
  }
}
