/*
 * Exposes a bill-of-materials document to the automation interface by looking up the BomDocument
 * for each DocumentId and reading or changing its BOM entity, column definitions and forced
 * values. Rows are the BOM entity's group ids, starting at the root group, and columns are
 * positions in the definition's column list. Read methods return plain ids, strings and lists.
 * Each modifying method first writes its call and arguments to the journal when journaling is on,
 * then calls ApplicationHost.CheckModifying before touching the document. The source
 * representation and source sets live on the BomCreation that is the BOM entity's parent.
 */
using System;
using System.Collections.Generic;

using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.Automating.Host.Exceptions;
using ZalsaNia.Kernel.TX.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Sets;
using ZalsaNia.Kernel.DB.Documents;

using ZalsaNia.Kernel.TX.Pdm;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Kernel.SX.Collections;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using SX = ZalsaNia.Kernel.SX;

namespace ZalsaNia.Cad.Design.Automating.Host
{
  [ExceptionMappingBehavior]
  internal class HostBoms : IBoms
  {
    public List<PropertyDefinition> GetPropertyDefinitions()
    {
      // Lists every PDM property definition, whatever its visibility, and converts each id's
      // Domain and Name into an automation PropertyDefinition, keeping the same order.
      PdmPropertyDefinitionList propertyList = PdmClientStore.CurrentPdmClient.GetPropertyDefinitions( PdmPropertyDefinitionVisibility.All );

      List<PropertyDefinition> result = new List<PropertyDefinition>( propertyList.Count );
      foreach ( IPdmPropertyDefinition property in propertyList )
      {
        SX.Gun p = property.Id;
        result.Add( new PropertyDefinition( p.Domain, p.Name ) );
      }

      return result;
    }

    public bool IsBom( DocumentId inDocumentId )
    {
      IDocument document = DocumentsHost.FindDocument( inDocumentId );
      // This is an exact type comparison, so a document whose type derives from BomDocument
      // reports false.
      return ( document.GetType() == typeof( BomDocument ) );
    }

    public ElementId GetSourceRepresentation( DocumentId inDocumentId )
    {
      // The direct cast throws when the id names a document that is not a BomDocument; IsBom can
      // be used to check this first.
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Without a BOM entity there is no BomCreation to read, so the empty element id is returned
      // instead of a source.
      if ( document.BomEntity == null )
      {
        return ElementId.Empty;
      }
      return ElementsHost.MakeElementId( ( ( BomCreation )document.BomEntity.Parent ).SourceRepresentation );
    }

    public void SetSourceRepresentation( DocumentId inDocumentId, ElementId inRepresentationId )
    {
      // The journal is written first, so the call is recorded even when the modification check
      // below rejects it.
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "SetSourceRepresentation" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRepresentationId", inRepresentationId );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Unlike SetSourceSets, this makes the BomCreation when the document has none, so it can be
      // the first call on a new BOM.
      BomCreation bom = document.MakeBomCreationIfNeeded();
      // This is a direct cast, so an id for an element that is not a representation entity throws
      // here.
      bom.SourceRepresentation = ( DB.Representations.RepresentationEntity )ElementsHost.FindElement( inRepresentationId );

      // The creation is registered in the definition stage only once; later calls only change its
      // source representation.
      if ( !bom.IsCreated )
      {
        bom.Create( document.DefinitionStageOperation );
      }
    }

    public List<ElementId> GetSourceSets( DocumentId inDocumentId )
    {
      List<ElementId> result = new List<ElementId>();
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // A document without a BOM entity yields an empty list rather than an error.
      if ( document.BomEntity == null )
      {
        return result;
      }

      foreach ( SetDefinitionEntity set in ( ( BomCreation )document.BomEntity.Parent ).Sets )
      {
        result.Add( ElementsHost.MakeElementId( set ) );
      }

      return result;
    }

    public void SetSourceSets( DocumentId inDocumentId, List<ElementId> inSetIds )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "SetSourceSets" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inSetIds", inSetIds );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // The BomCreation is reached through the existing BOM entity, so the BOM must already exist,
      // for example after SetSourceRepresentation.
      BomCreation bom = ( BomCreation )document.BomEntity.Parent;

      // Resolves each id to a set definition in the caller's order and passes the whole list to
      // SetSets in one call; any id that is not a set definition makes the cast throw.
      SX.Collections.Generic.List< SetDefinitionEntity > sets = new SX.Collections.Generic.List< SetDefinitionEntity >( inSetIds.Count );
      foreach ( ElementId elementId in inSetIds )
      {
        sets.Add( ( SetDefinitionEntity )ElementsHost.FindElement( elementId ) );
      }
      bom.SetSets( sets );
    }

    public int GetColumnCount( DocumentId inDocumentId )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Reports zero columns while the BOM entity is missing, even though the column list itself
      // is read from the definition entity.
      if ( document.BomEntity == null )
      {
        return 0;
      }
      return document.BomDefinitionEntity.ColumnDefinitions.Count;
    }

    public bool IsColumnVisible( DocumentId inDocumentId, int inColumnIx )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Column indexes are positions in ColumnDefinitions, and an out-of-range index fails in the
      // list indexer; the other column and cell methods follow the same rule.
      BomColumnDescriptor columnDescriptor = document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ];
      return columnDescriptor.IsVisible;
    }

    public PropertyDefinition GetColumnPropertyDefinition( DocumentId inDocumentId, int inColumnIx )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      SX.Gun columnProperty = document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ].PropertyId;
      return new PropertyDefinition( columnProperty.Domain, columnProperty.Name );
    }

    public string GetColumnTitle( DocumentId inDocumentId, int inColumnIx )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      return document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ].ColumnTitleToDisplay;
    }

    public bool IsColumnTitleForced( DocumentId inDocumentId, int inColumnIx )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // A title counts as forced exactly when ForcedColumnTitle is non-null, which is the value
      // UnforceColumnTitle restores.
      return ( document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ].ForcedColumnTitle != null );
    }

    public void ForceColumnTitle( DocumentId inDocumentId, int inColumnIx, string inTitle )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "ForceColumnTitle" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inColumnIx", inColumnIx );
        Journaling.WriteArgument( "inTitle", inTitle );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Stores the title as given, so passing null here has the same effect as UnforceColumnTitle.
      document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ].ForcedColumnTitle = inTitle;
    }

    public void UnforceColumnTitle( DocumentId inDocumentId, int inColumnIx )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "UnforceColumnTitle" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inColumnIx", inColumnIx );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ].ForcedColumnTitle = null;
    }

    public int GetRootRow( DocumentId inDocumentId )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      if ( document.BomEntity == null )
      {
        // Returns 0 when the document has no BOM entity; otherwise the root group id is the entry
        // point for walking rows with GetRowChildrenRows.
        return 0;
      }
      return document.BomEntity.RootGroupId;
    }

    public bool IsRowActive( DocumentId inDocumentId, int inRowId )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Row ids are BOM group ids, as returned by GetRootRow and GetRowChildrenRows.
      return document.BomEntity.IsGroupActive( inRowId );
    }

    public void ActivateRow( DocumentId inDocumentId, int inRowId )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "ActivateRow" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRowId", inRowId );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      document.BomEntity.ActiveGroup( inRowId );
    }

    public void DeactivateRow( DocumentId inDocumentId, int inRowId )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "DeactivateRow" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRowId", inRowId );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      document.BomEntity.DeactivateGroup( inRowId );
    }

    public void GetRowContents( DocumentId inDocumentId, int inRowId, out List<Property> outProperties, out List<string> outTexts )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );

      // Gets one property per displayed column for the row; a null entry is kept as null so that
      // positions stay aligned with column indexes.
      ZalsaNia.Kernel.TX.Properties.PropertyList zalsaNiaProperties = document.BomEntity.GetGroupPropertiesToDisplay( inRowId );

      outProperties = new List<Property>(zalsaNiaProperties.Count);
      foreach ( ZalsaNia.Kernel.TX.Properties.Property property in zalsaNiaProperties )
      {
        outProperties.Add( property != null ? PropertyConverter.ToAutomating( property ) : null );
      }

      outTexts = new List<string>( zalsaNiaProperties.Count );
      // Texts are built for each position of the property list, taking column i of the definition
      // for entry i and formatting with the document's current culture; for three properties, the
      // texts come from columns 0, 1 and 2.
      for ( int columnIx = 0; columnIx < zalsaNiaProperties.Count; ++columnIx )
      {
        outTexts.Add( document.BomEntity.GetGroupStringToDisplay( inRowId, document.BomDefinitionEntity.ColumnDefinitions[ columnIx ], document.CurrentCulture ) );
      }
    }

    public List<int> GetRowChildrenRows( DocumentId inDocumentId, int inRowId )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // The entity's int list is copied into a standard list, keeping its order.
      Kernel.SX.Collections.IntList zalsaNiaList = document.BomEntity.GetGroupChildGroupIds( inRowId );

      List<int> result = new List<int>( zalsaNiaList.Count );
      foreach ( int rowId in zalsaNiaList )
      {
        result.Add( rowId );
      }

      return result;
    }

    public List<ElementId> GetRowCountedEntities( DocumentId inDocumentId, int inRowId )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      // Each node entity is reported by the element id of the entity it wraps, so the result lists
      // the elements counted in this row.
      SX.Collections.Generic.List<IBomNodeEntity> zalsaNiaList = document.BomEntity.GetGroupNodeEntities( inRowId );

      List<ElementId> result = new List<ElementId>( zalsaNiaList.Count );
      foreach ( IBomNodeEntity nodeEntity in zalsaNiaList )
      {
        result.Add( ElementsHost.MakeElementId( nodeEntity.Entity ) );
      }

      return result;
    }

    public void GetForcedCells( DocumentId inDocumentId, out List<int> outRowIds, out List<int> outColumnIxs )
    {
      outRowIds = new List<int>();
      outColumnIxs = new List<int>();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      Kernel.SX.Collections.IntList rowIds = new Kernel.SX.Collections.IntList();
      // Collects every group id under the root, so forced values on any row are found, not only
      // those on direct children.
      document.BomEntity.GetDeepGroupIds( document.BomEntity.RootGroupId, rowIds );

      SX.Collections.Generic.List< SX.Collections.Generic.Pair< SX.Gun, ZalsaNia.Kernel.TX.Properties.Property > > columnPropertyValues;
      foreach ( int rowId in rowIds )
      {
        // Rows without forced values return false and are skipped.
        if ( document.BomEntity.GetForcedValues( rowId, out columnPropertyValues ) )
        {
          foreach ( SX.Collections.Generic.Pair< SX.Gun, ZalsaNia.Kernel.TX.Properties.Property > columnPropertyValue in columnPropertyValues )
          {
            // Forced values are keyed by property id, and the column descriptor for that id gives
            // back the column index; a forced property with no matching column is left out.
            BomColumnDescriptor forcedColumnDescriptor = document.BomDefinitionEntity.SearchColumnDescriptor( columnPropertyValue.First );
            if ( forcedColumnDescriptor != null )
            {
              int columnIx = document.BomDefinitionEntity.ColumnDefinitions.IndexOf( forcedColumnDescriptor );
              // The two output lists are parallel: entry k gives the row and the column of one
              // forced cell. For example, row 5 forced on columns 0 and 2 yields row ids 5, 5 and
              // column indexes 0, 2.
              outRowIds.Add( rowId );
              outColumnIxs.Add( columnIx );
            }
          }
        }
      }
    }

    public bool IsCellForced( DocumentId inDocumentId, int inRowId, int inColumnIx )
    {
      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      BomColumnDescriptor descriptor = document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ];
      ZalsaNia.Kernel.TX.Properties.Property forcedValue;
      // The column index only selects the property id; the forced value itself is discarded, and
      // only whether it exists is returned.
      return document.BomEntity.GetForcedValue( inRowId, descriptor.PropertyId, out forcedValue );
    }

    public void ForceCell( DocumentId inDocumentId, int inRowId, int inColumnIx, Property inForcedProperty )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "ForceCell" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRowId", inRowId );
        Journaling.WriteArgument( "inColumnIx", inColumnIx );
        Journaling.WriteArgument( "inForcedProperty", inForcedProperty );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      BomColumnDescriptor descriptor = document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ];
      // Converts the automation property to the kernel form before storing it under the row and
      // the column's property id.
      ZalsaNia.Kernel.TX.Properties.Property forcedProperty = PropertyConverter.FromAutomating( inForcedProperty );
      document.BomEntity.SetForcedValue( inRowId, descriptor.PropertyId, forcedProperty );
    }

    public void UnforceCell( DocumentId inDocumentId, int inRowId, int inColumnIx )
    {
      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Boms", "UnforceCell" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRowId", inRowId );
        Journaling.WriteArgument( "inColumnIx", inColumnIx );
      }

      ApplicationHost.CheckModifying();

      BomDocument document = ( BomDocument )DocumentsHost.FindDocument( inDocumentId );
      BomColumnDescriptor descriptor = document.BomDefinitionEntity.ColumnDefinitions[ inColumnIx ];
      // Removal is keyed by the row and the column's property id, the same key that ForceCell and
      // IsCellForced use.
      document.BomEntity.RemoveForcedValue( inRowId, descriptor.PropertyId );
    }
  }
}
