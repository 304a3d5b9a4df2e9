// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.Scenarios.
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Simulations.Tasks;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Simulations.Scenarios
{
  public class ScenarioEntity : Entity
  {
    public ScenarioEntity( AssemblyDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public int TrackCount => tracks.Count;

    public IEnumerable<ScenarioTrack> Tracks => tracks.ToArray();

    public int TaskCount => tasks.Count;

    public IEnumerable<ScenarioTaskEntity> Tasks => tasks.ToArray();

    /// <summary>
    /// The time at which the last task entry starts; set by <see cref="UpdateDuration"/>.
    /// </summary>
    public double Duration { get; private set; }

    public void ClearTracks()
    {
      tracks.Clear();
    }

    public void AddTrack( ScenarioTrack inTrack )
    {
      tracks.Add( inTrack );
    }

    /// <summary>
    /// Makes a task entry of the scenario for the task definition, starting at the given time.
    /// </summary>
    public ScenarioTaskEntity InsertTask( ZalsaNia.Kernel.DB.Parameters.SmartReal inStartTime, TaskDefinitionEntity inTask )
    {
      ScenarioTaskEntity lTask = new ScenarioTaskEntity( OwnerDocument, 0 );
      lTask.StartTime = inStartTime;
      lTask.Definition = inTask;
      tasks.Add( lTask );
      return lTask;
    }

    /// <summary>
    /// Works the duration out from the task entries' start times.
    /// </summary>
    public void UpdateDuration()
    {
      Duration = tasks.Select( t => t.StartTime?.Value ?? 0.0 ).DefaultIfEmpty( 0.0 ).Max();
    }

    private readonly List<ScenarioTrack> tracks = new List<ScenarioTrack>();

    private readonly List<ScenarioTaskEntity> tasks = new List<ScenarioTaskEntity>();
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
    public ScenarioTrack( object inOwner, byte inId, string inName )
    {
      Id = inId;
      Name = inName;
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

    /// <summary>
    /// The document's scenarios folder, or null when it has none (or for no document).
    /// </summary>
    public static ScenariosFolderEntity GetFolder( AssemblyDocument inDocument )
    {
      return inDocument?.Elements.OfType<ScenariosFolderEntity>().FirstOrDefault();
    }
  }
}
