using System;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Cad.Design.DB.SheetMetal.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

namespace Example
{
  /// <summary>
  /// The CAD program makes a part, a material and an unfolding; a client sets and reads back the
  /// part's material, a manual enclosing box and a manual enclosing cylinder, and is refused the
  /// unfolding's part.
  /// </summary>
  internal static class PartsExample
  {
    public static void Run()
    {
      PartDocument lPart = new PartDocument();
      DocumentId lPartId = DocumentsHost.MakeDocumentId( lPart );
      DocumentId lMaterialId = DocumentsHost.MakeDocumentId( new MaterialDocument() );
      DocumentId lUnfoldingId = DocumentsHost.MakeDocumentId( new UnfoldingDocument() );
      IParts lParts = ZalsaNiaDesignHost.Parts;

      ApplicationHost.StartModifying();
      lParts.SetMaterial( lPartId, lMaterialId );
      ApplicationHost.EndModifying();
      Console.WriteLine( "GetMaterial(part) is the material: " + lParts.GetMaterial( lPartId ).Equals( lMaterialId ) );

      SmartFrame3D lFrame = new SmartFrame3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 0, 0, 1 ) );
      lParts.SetEnclosingBoxManagement( lPartId, EnclosingBoxManagementType.Manual, null, lFrame, new SmartReal( 10 ), new SmartReal( 20 ), new SmartReal( 30 ) );
      lParts.GetEnclosingBoxManagement( lPartId, out EnclosingBoxManagementType lBoxType, out _, out SmartFrame3D lBoxFrame, out SmartReal lX, out SmartReal lY, out SmartReal lZ );
      Console.WriteLine( "Enclosing box: " + lBoxType + ", " + lX.Value + " x " + lY.Value + " x " + lZ.Value + " mm, frame at " + lBoxFrame.Origin.X + " " + lBoxFrame.Origin.Y + " " + lBoxFrame.Origin.Z );

      SmartAxis3D lAxis = new SmartAxis3D( new SmartPoint3D( 0, 0, 0 ), new SmartDirection3D( 0, 0, 1 ) );
      lParts.SetEnclosingCylinderManagement( lPartId, EnclosingCylinderManagementType.Manual, lAxis, new SmartPoint3D( 0, 0, 15 ), new SmartReal( 25 ), new SmartReal( 30 ) );
      lParts.GetEnclosingCylinderManagement( lPartId, out EnclosingCylinderManagementType lCylinderType, out _, out SmartPoint3D lCenter, out SmartReal lDiameter, out SmartReal lLength );
      Console.WriteLine( "Enclosing cylinder: " + lCylinderType + ", diameter " + lDiameter.Value + ", length " + lLength.Value + ", centre z " + lCenter.Z );

      Console.WriteLine( "IsUnfolding(unfolding): " + ZalsaNiaDesignHost.Unfoldings.IsUnfolding( lUnfoldingId ) );
      ApplicationHost.StartModifying();
      try
      {
        ZalsaNiaDesignHost.Unfoldings.SetPartToUnfold( lUnfoldingId, ElementsHost.MakeElementId( lPart.DetailedRepresentationEntity ), ElementId.Empty );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "SetPartToUnfold: " + lError.Message );
      }
      ApplicationHost.EndModifying();
    }
  }
}
