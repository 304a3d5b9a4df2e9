// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Entities.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;

namespace ZalsaNia.Kernel.DB.Entities
{
  /// <summary>
  /// An entity of a document; a folder entity files others in its <see cref="Entities"/>.
  /// </summary>
  public class Entity : Element
  {
    public Entity( Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// Set for an occurrence: what it is an occurrence of.
    /// </summary>
    public OccurrenceInfo OccurrenceInfo { get; set; }

    /// <summary>
    /// The operation that made the entity.
    /// </summary>
    public Element Parent { get; set; }

    public IEnumerable<Entity> Entities => entities.ToArray();

    public IEnumerable<Entity> DeepEntities => entities.SelectMany( e => new[] { e }.Concat( e.DeepEntities ) ).ToArray();

    public void AddEntity( Entity inEntity )
    {
      entities.Add( inEntity );
    }

    public void RemoveEntity( Entity inEntity )
    {
      entities.Remove( inEntity );
    }

    private readonly List<Entity> entities = new List<Entity>();
  }

  public class EntityList : IEnumerable<Entity>
  {
    public EntityList()
    {
    }

    public EntityList( int inCapacity )
    {
      items.Capacity = inCapacity;
    }

    public EntityList( IEnumerable<Entity> inEntities )
    {
      items.AddRange( inEntities );
    }

    public void Add( Entity inEntity )
    {
      items.Add( inEntity );
    }

    public int Count => items.Count;

    public IEnumerator<Entity> GetEnumerator()
    {
      return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private readonly List<Entity> items = new List<Entity>();
  }

  public class OccurrenceInfo
  {
    public Document DefinitionDocument { get; set; }
  }

  public class RootEntity : Entity
  {
    public RootEntity( Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
