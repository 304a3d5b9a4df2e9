using System;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Materials;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.TX.Pdm;

namespace Example
{
  /// <summary>
  /// Tools: symmetries, a mirror and a derived copy of a part, inheritances and stock.
  /// </summary>
  internal static class ToolsExample
  {
    private class Folder : INodeObject
    {
    }

    public static void Run()
    {
      // The CAD program's side: a part with a material, and a PDM vault holding a folder.
      PartDocument lPart = new PartDocument();
      lPart.MaterialManagementOperation.MaterialDocument = new MaterialDocument();
      DocumentId lPartId = DocumentsHost.MakeDocumentId( lPart );
      PdmClient lOldClient = PdmClientStore.CurrentPdmClient;
      PdmClientStore.CurrentPdmClient = new PdmClient();
      PdmObjectId lOwnerId = new PdmObjectId( "folder" );
      PdmClientStore.CurrentPdmClient.Vault[ lOwnerId.Id ] = new Folder();

      ITools lTools = ZalsaNiaDesignHost.Tools;
      ApplicationHost.StartModifying();
      ElementId lPlaneId = lTools.CreatePlaneSymmetry( lPartId, new SmartPlane3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 0, 0, 1 ) ) );
      ElementId lAxisId = lTools.CreateRevolutionSymmetry( lPartId, new SmartAxis3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 1, 0, 0 ) ) );
      try
      {
        lTools.CreateMirrorDocument( lOwnerId, lPartId, true );
      }
      catch ( InvalidOperationException lError )
      {
        Console.WriteLine( "CreateMirrorDocument during a modification: " + lError.Message );
      }
      ApplicationHost.EndModifying();
      Console.WriteLine( "Symmetries: " + lTools.GetSymmetries( lPartId ).Count + ", IsSymmetrical: " + lTools.IsSymmetrical( lPartId ) );
      Console.WriteLine( "Types: " + lTools.GetSymmetryType( lPlaneId ) + ", " + lTools.GetSymmetryType( lAxisId ) );

      DocumentId lMirrorId = lTools.CreateMirrorDocument( lOwnerId, lPartId, true );
      DocumentId lDerivedId = lTools.CreateDerivedDocument( lOwnerId, lPartId, true );
      Console.WriteLine( "Mirror: IsMirror " + lTools.IsMirror( lMirrorId ) + ", found from its base " + lTools.SearchMirrorDocument( lPartId ).Equals( lMirrorId ) );
      Console.WriteLine( "Derived: IsDerived " + lTools.IsDerived( lDerivedId ) + ", base is the part " + lTools.GetBaseDocument( lDerivedId ).Equals( lPartId ) + ", material derived " + ZalsaNiaDesignHost.Parts.IsMaterialDerived( lDerivedId ) );

      ApplicationHost.StartModifying();
      lTools.SetDerivationInheritances( lDerivedId, true, true, false, true, false, false, false, true, new System.Collections.Generic.List<ElementId>(), true, true, true, true, false, true, true, false, false, true, false, true, false, false );
      ApplicationHost.EndModifying();
      lTools.GetDerivationInheritances( lDerivedId, out bool lName, out _, out bool lCode, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _ );
      Console.WriteLine( "Inherits name " + lName + ", code " + lCode );

      foreach ( StockManagementType lType in new[] { StockManagementType.Derivation, StockManagementType.LikeBase, StockManagementType.DocumentDefinition, StockManagementType.ManualDefinition, StockManagementType.None } )
      {
        lTools.SetStockManagement2( lDerivedId, lType, lPartId, ElementId.Empty, new SmartText( "Bar" ), null, null, null, new SmartText( "20x20" ) );
        lTools.GetStockManagement2( lDerivedId, out StockManagementType lRead, out _, out _, out _, out _, out _, out _, out SmartText lDimensions );
        Console.WriteLine( "Stock " + lType + " -> " + lRead + ( lDimensions == null ? "" : " " + lDimensions.Value ) );
      }
      PdmClientStore.CurrentPdmClient = lOldClient;
    }
  }
}
