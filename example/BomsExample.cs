using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Properties;
using ZalsaNia.Kernel.SX;
using ZalsaNia.Kernel.TX.Pdm;

namespace Example
{
  /// <summary>
  /// The CAD program's side makes an assembly of part A twice and part B once and a BOM with name
  /// and part-number columns; the client links the BOM and reads, forces and unforces it.
  /// </summary>
  internal static class BomsExample
  {
    private static readonly Gun NameId = new Gun( "Pdm", "Name" );

    private static readonly Gun NumberId = new Gun( "Pdm", "PartNumber" );

    public static void Run()
    {
      PdmClient lPreviousClient = PdmClientStore.CurrentPdmClient;
      PdmClientStore.CurrentPdmClient = new PdmClient();
      PdmClientStore.CurrentPdmClient.PropertyDefinitions.Add( new PdmPropertyDefinition( NameId ) );
      PdmClientStore.CurrentPdmClient.PropertyDefinitions.Add( new PdmPropertyDefinition( NumberId ) );

      AssemblyDocument lAssembly = new AssemblyDocument();
      PartDocument lA = new PartDocument(), lB = new PartDocument();
      Include( lAssembly, lA, "A", "A-100" );
      Include( lAssembly, lA, "A", "A-100" );
      Include( lAssembly, lB, "B", "B-200" );
      BomDocument lBom = new BomDocument();
      lBom.BomDefinitionEntity.ColumnDefinitions.Add( new BomColumnDescriptor { PropertyId = NameId, DefaultColumnTitle = "Name", IsVisible = true } );
      lBom.BomDefinitionEntity.ColumnDefinitions.Add( new BomColumnDescriptor { PropertyId = NumberId, DefaultColumnTitle = "Part number", IsVisible = true } );
      DocumentId lBomId = DocumentsHost.MakeDocumentId( lBom );

      IBoms lBoms = ZalsaNiaDesignHost.Boms;
      Console.WriteLine( "PDM properties: " + string.Join( ", ", lBoms.GetPropertyDefinitions().ConvertAll( d => d.Domain + "/" + d.Name ) ) );
      Console.WriteLine( "IsBom: " + lBoms.IsBom( lBomId ) );
#pragma warning disable CS0618 // the old BOM access on IAssemblies
      ZalsaNiaDesignHost.Assemblies.LinkBom( DocumentsHost.MakeDocumentId( lAssembly ), lBomId, false );
#pragma warning restore CS0618

      int lRoot = lBoms.GetRootRow( lBomId );
      List<int> lRows = lBoms.GetRowChildrenRows( lBomId, lRoot );
      Console.WriteLine( "Root row " + lRoot + ", children: " + lRows.Count );
      foreach ( int lRow in lRows )
      {
        Console.WriteLine( "  row " + lRow + ": " + Texts( lBomId, lRow ) + " counting " + lBoms.GetRowCountedEntities( lBomId, lRow ).Count );
      }

      ApplicationHost.StartModifying();
      lBoms.ForceCell( lBomId, lRows[ 0 ], 1, new Property( "A-101" ) );
      lBoms.ForceColumnTitle( lBomId, 1, "Reference" );
      ApplicationHost.EndModifying();
      Console.WriteLine( "Forced: " + lBoms.GetColumnTitle( lBomId, 1 ) + " = " + Texts( lBomId, lRows[ 0 ] ) );
      PrintTree( lBomId );

      ApplicationHost.StartModifying();
      lBoms.UnforceCell( lBomId, lRows[ 0 ], 1 );
      lBoms.UnforceColumnTitle( lBomId, 1 );
      ApplicationHost.EndModifying();
      Console.WriteLine( "Unforced: " + lBoms.GetColumnTitle( lBomId, 1 ) + " = " + Texts( lBomId, lRows[ 0 ] ) );

      try
      {
        lBoms.DeactivateRow( lBomId, lRows[ 1 ] );
      }
      catch ( InvalidOperationException lError )
      {
        Console.WriteLine( "DeactivateRow outside a modification: " + lError.Message );
      }

      PdmClientStore.CurrentPdmClient = lPreviousClient;
    }

    private static void Include( AssemblyDocument inAssembly, PartDocument inPart, string inName, string inNumber )
    {
      ( (NodeEntity) Program.Include( inAssembly, inPart, inName ).Occurrence ).OccurrenceProperties = new[]
      {
        new PropertyWithDefinition { Id = NameId, Value = new ZalsaNia.Kernel.TX.Properties.Property( inName ) },
        new PropertyWithDefinition { Id = NumberId, Value = new ZalsaNia.Kernel.TX.Properties.Property( inNumber ) }
      };
    }

    private static string Texts( DocumentId inBomId, int inRow )
    {
      ZalsaNiaDesignHost.Boms.GetRowContents( inBomId, inRow, out List<Property> lProperties, out List<string> lTexts );
      return string.Join( " | ", lTexts );
    }

    private static void PrintTree( DocumentId inBomId )
    {
#pragma warning disable CS0618 // the old BOM access on IAssemblies
      BomRoot lTree = ZalsaNiaDesignHost.Assemblies.GetBom( inBomId );
#pragma warning restore CS0618
      Console.WriteLine( "GetBom: " + string.Join( " | ", lTree.ColumnHeaders ) );
      PrintRows( lTree.Rows, "  " );
    }

    private static void PrintRows( List<BomRow> inRows, string inIndent )
    {
      foreach ( BomRow lRow in inRows )
      {
        Console.WriteLine( inIndent + "[" + string.Join( " | ", lRow.ColumnValues ) + "]" );
        PrintRows( lRow.Children, inIndent + "  " );
      }
    }
  }
}
