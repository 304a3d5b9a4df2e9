// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Bom.
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Sets;
using ZalsaNia.Kernel.SX;
using ZalsaNia.Kernel.SX.Collections;
using ZalsaNia.Kernel.TX.Properties;

namespace ZalsaNia.Cad.Design.DB.Bom
{
  /// <summary>
  /// A column of a BOM: the property it shows, its default and forced titles, its visibility.
  /// </summary>
  public class BomColumnDescriptor
  {
    /// <summary>
    /// The forced title when there is one, else the default title.
    /// </summary>
    public string ColumnTitleToDisplay => ForcedColumnTitle ?? DefaultColumnTitle;

    public string DefaultColumnTitle { get; set; }

    public bool IsVisible { get; set; }

    public Gun PropertyId { get; set; }

    public string ForcedColumnTitle { get; set; }
  }

  public class BomColumnDescriptorList : System.Collections.Generic.List<BomColumnDescriptor>
  {

  }

  /// <summary>
  /// Makes its document's BOM entity (its child entity) from the source representation.
  /// </summary>
  public class BomCreation : Operation
  {
    public BomCreation( BomDocument inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsRenamable { get; set; }

    public bool IsDeletable { get; set; }

    public RepresentationEntity SourceRepresentation { get; set; }

    public BomDefinitionEntity BomDefinitionEntity => ( ( BomDocument )OwnerDocument ).BomDefinitionEntity;

    public IEnumerable<SetDefinitionEntity> Sets { get; private set; } = new List<SetDefinitionEntity>();

    public void SetSets( ZalsaNia.Kernel.SX.Collections.Generic.List<SetDefinitionEntity> inSets )
    {
      Sets = inSets;
    }
  }

  public class BomDefinitionEntity : Entity
  {
    public BomDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// The columns, which the CAD program's side gives.
    /// </summary>
    public BomColumnDescriptorList ColumnDefinitions { get; } = new BomColumnDescriptorList();

    public bool GroupsItemsByProperties { get; set; }

    /// <summary>
    /// Flags the definition as modified; the stand-in's BOM is worked out at each read, so
    /// nothing is left to do.
    /// </summary>
    public void NotifyModifying( bool inFlag )
    {
    }

    /// <summary>
    /// The column of that property, or null.
    /// </summary>
    public BomColumnDescriptor SearchColumnDescriptor( Gun inPropertyId )
    {
      return ColumnDefinitions.Find( c => Equals( c.PropertyId, inPropertyId ) );
    }
  }

  /// <summary>
  /// The BOM: its groups (rows) are worked out from its creation's source representation, a root
  /// group and under it one group per definition document of the occurrences it holds.
  /// </summary>
  public class BomEntity : Entity
  {
    public BomEntity( BomDocument inDocument, int inFlags, BomDefinitionEntity inDefinition )
      : base( inDocument, inFlags )
    {
      definition = inDefinition;
    }

    public int RootGroupId => 1;

    /// <summary>
    /// The value as text in the culture, "" for none.
    /// </summary>
    public string GetGroupStringToDisplay( int inGroupId, BomColumnDescriptor inColumn, System.Globalization.CultureInfo inCulture )
    {
      Property lValue = GetGroupValue( inGroupId, inColumn.PropertyId );
      return lValue == null ? "" : Convert.ToString( lValue.Value, inCulture );
    }

    public IntList GetGroupChildGroupIds( int inGroupId )
    {
      IntList lIds = new IntList();
      if ( inGroupId == RootGroupId )
      {
        lIds.AddRange( Occurrences.Select( o => GroupIdOf( o.OccurrenceInfo.DefinitionDocument ) ).Distinct() );
      }
      return lIds;
    }

    public bool IsGroupActive( int inGroupId )
    {
      return !inactiveGroupIds.Contains( inGroupId );
    }

    public void ActiveGroup( int inGroupId )
    {
      inactiveGroupIds.Remove( inGroupId );
    }

    public void DeactivateGroup( int inGroupId )
    {
      inactiveGroupIds.Add( inGroupId );
    }

    /// <summary>
    /// One value a column, null for none.
    /// </summary>
    public PropertyList GetGroupPropertiesToDisplay( int inGroupId )
    {
      PropertyList lValues = new PropertyList();
      lValues.AddRange( definition.ColumnDefinitions.Select( c => GetGroupValue( inGroupId, c.PropertyId ) ) );
      return lValues;
    }

    /// <summary>
    /// The occurrences that the group counts.
    /// </summary>
    public ZalsaNia.Kernel.SX.Collections.Generic.List<IBomNodeEntity> GetGroupNodeEntities( int inGroupId )
    {
      ZalsaNia.Kernel.SX.Collections.Generic.List<IBomNodeEntity> lNodes = new ZalsaNia.Kernel.SX.Collections.Generic.List<IBomNodeEntity>();
      lNodes.AddRange( Occurrences.Where( o => groupDocuments.IndexOf( o.OccurrenceInfo.DefinitionDocument ) + 2 == inGroupId ).Select( o => new BomNodeEntity( o ) ) );
      return lNodes;
    }

    /// <summary>
    /// Adds the group's descendants at any depth.
    /// </summary>
    public void GetDeepGroupIds( int inGroupId, IntList ioGroupIds )
    {
      foreach ( int lChildId in GetGroupChildGroupIds( inGroupId ) )
      {
        ioGroupIds.Add( lChildId );
        GetDeepGroupIds( lChildId, ioGroupIds );
      }
    }

    /// <summary>
    /// The group's forced values by property; false when it has none.
    /// </summary>
    public bool GetForcedValues( int inGroupId, out ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.SX.Collections.Generic.Pair<Gun, Property>> outValues )
    {
      outValues = new ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.SX.Collections.Generic.Pair<Gun, Property>>();
      foreach ( KeyValuePair<Tuple<int, Gun>, Property> lForced in forcedValues.Where( f => f.Key.Item1 == inGroupId ) )
      {
        outValues.Add( new ZalsaNia.Kernel.SX.Collections.Generic.Pair<Gun, Property> { First = lForced.Key.Item2 } );
      }
      return !outValues.IsEmpty;
    }

    public bool GetForcedValue( int inGroupId, Gun inPropertyId, out Property outValue )
    {
      return forcedValues.TryGetValue( Tuple.Create( inGroupId, inPropertyId ), out outValue );
    }

    public void SetForcedValue( int inGroupId, Gun inPropertyId, Property inValue )
    {
      forcedValues[ Tuple.Create( inGroupId, inPropertyId ) ] = inValue;
    }

    public void RemoveForcedValue( int inGroupId, Gun inPropertyId )
    {
      forcedValues.Remove( Tuple.Create( inGroupId, inPropertyId ) );
    }

    /// <summary>
    /// The forced value, else that property of the first counted occurrence, else null.
    /// </summary>
    private Property GetGroupValue( int inGroupId, Gun inPropertyId )
    {
      if ( GetForcedValue( inGroupId, inPropertyId, out Property lForced ) )
      {
        return lForced;
      }
      NodeEntity lFirst = GetGroupNodeEntities( inGroupId ).Select( n => n.Entity ).OfType<NodeEntity>().FirstOrDefault();
      return lFirst?.OccurrenceProperties?.FirstOrDefault( p => Equals( p.Id, inPropertyId ) )?.Value;
    }

    /// <summary>
    /// The group of a definition document: kept from the first time it is seen.
    /// </summary>
    private int GroupIdOf( Document inDefinition )
    {
      if ( !groupDocuments.Contains( inDefinition ) )
      {
        groupDocuments.Add( inDefinition );
      }
      return groupDocuments.IndexOf( inDefinition ) + 2;
    }

    /// <summary>
    /// The occurrences that the source representation holds.
    /// </summary>
    private IEnumerable<NodeEntity> Occurrences
    {
      get
      {
        RepresentationEntity lSource = ( Parent as BomCreation )?.SourceRepresentation;
        IEnumerable<NodeEntity> lOccurrences = lSource?.DeepRepresentationConstituents.Select( c => c.Source ).OfType<NodeEntity>().Where( n => n.OccurrenceInfo != null ) ?? Enumerable.Empty<NodeEntity>();
        foreach ( NodeEntity lOccurrence in lOccurrences )
        {
          GroupIdOf( lOccurrence.OccurrenceInfo.DefinitionDocument );
        }
        return lOccurrences;
      }
    }

    private class BomNodeEntity : IBomNodeEntity
    {
      public BomNodeEntity( Entity inEntity )
      {
        Entity = inEntity;
      }

      public Entity Entity { get; }
    }

    private readonly BomDefinitionEntity definition;

    private readonly List<Document> groupDocuments = new List<Document>();

    private readonly HashSet<int> inactiveGroupIds = new HashSet<int>();

    private readonly Dictionary<Tuple<int, Gun>, Property> forcedValues = new Dictionary<Tuple<int, Gun>, Property>();
  }

  public interface IBomNodeEntity
  {
    Entity Entity { get; }
  }
}
