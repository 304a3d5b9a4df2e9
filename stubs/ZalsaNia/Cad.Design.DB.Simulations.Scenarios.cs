// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Scenarios.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Simulations.Tasks;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Simulations.Scenarios
{
  public class ScenarioEntity : Entity
  {
    public ScenarioEntity(AssemblyDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public int TrackCount { get; set; }

    public IEnumerable<ScenarioTrack> Tracks { get; set; }

    public int TaskCount { get; set; }

    public IEnumerable<ScenarioTaskEntity> Tasks { get; set; }

    public void ClearTracks()
    {
      throw new NotImplementedException();
    }

    public void AddTrack(ScenarioTrack inTrack)
    {
      throw new NotImplementedException();
    }

    public ScenarioTaskEntity InsertTask(ZalsaNia.Kernel.DB.Parameters.SmartReal inStartTime, TaskDefinitionEntity inTask)
    {
      throw new NotImplementedException();
    }

    public void UpdateDuration()
    {
      throw new NotImplementedException();
    }
  }

  public class ScenarioTaskEntity : Entity
  {
    public ScenarioTaskEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public TaskDefinitionEntity Definition { get; set; }

    public bool IsActive { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal StartTime { get; set; }

    public byte TrackId { get; set; }
  }

  public class ScenarioTrack
  {
    public ScenarioTrack(object inOwner, byte inId, string inName)
    {
    }

    public byte Id { get; set; }

    public string Name { get; set; }
  }

  public class ScenariosFolderEntity : Entity
  {
    public ScenariosFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static ScenariosFolderEntity GetFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public IEnumerable<Entity> DeepEntities { get; set; }
  }
}
