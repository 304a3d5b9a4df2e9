/*
 * Reads and sets the part that a sheet-metal unfolding document unfolds, which is held by an
 * IncludePartToUnfoldOperation stored under a fixed element name in that document. Both operations
 * check the sheet-metal license before anything else. Setting the part validates the
 * representation and the shape, then creates or updates the inclusion operation. Finally it
 * creates or updates the modifications-management operation that links the part document to the
 * unfolding document.
 */
using System;

using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.Automating.Host.Exceptions;
using ZalsaNia.Kernel.SX.Protection;
using ZalsaNia.Kernel.TX.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Documents;

using ZalsaNia.Cad.Design.DB.SheetMetal.Documents;
using ZalsaNia.Cad.Design.DB.SheetMetal.Unfolding;
using ZalsaNia.Kernel.DB.D3.Shapes;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.SX.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Cad.Design.DB.Modifications;

namespace ZalsaNia.Cad.Design.Automating.Host
{
  [ExceptionMappingBehavior]
  internal class HostUnfoldings : IUnfoldings
  {
    public bool IsUnfolding( DocumentId inDocumentId )
    {
      IDocument document = DocumentsHost.FindDocument( inDocumentId );
      // This is an exact type comparison, so documents whose types derive from UnfoldingDocument
      // are not recognised.
      return ( document.GetType() == typeof( UnfoldingDocument ) );
    }

    public void GetPartToUnfold( DocumentId inDocumentId, out DocumentId outPartDocumentId, out ElementId outRepresentationId, out ElementId outShapeId)
    {
      // The outputs start as empty ids, so they hold a defined value before any of the checks
      // below can throw.
      outPartDocumentId = DocumentId.Empty;
      outRepresentationId = ElementId.Empty;
      outShapeId = ElementId.Empty;

      LicenseManager.CheckIsValid( Kernel.SX.Protection.LicenseModule.SheetMetal );

      UnfoldingDocument unfoldingDocument = DocumentsHost.FindDocument( inDocumentId ) as UnfoldingDocument;
      if ( unfoldingDocument == null )
      {
        throw new Exception( "Invalid unfolding document." );
      }
      // The inclusion operation is looked up by its element name, the same key that
      // SetPartToUnfold reads.
      IncludePartToUnfoldOperation inclusionOperation = unfoldingDocument.Elements["$ZalsaNia.Cad.Design.DB.SheetMetal.Unfolding.ElementName.IncludePartToUnfold"] as IncludePartToUnfoldOperation;
      if ( inclusionOperation == null )
      {
        throw new Exception( "Part inclusion operation not found." );
      }

      outPartDocumentId = DocumentsHost.MakeDocumentId( inclusionOperation.DefinitionDocument );
      outRepresentationId = ElementsHost.MakeElementId( inclusionOperation.Representation );
      outShapeId = ElementsHost.MakeElementId( inclusionOperation.Shape );
    }

    public void SetPartToUnfold( DocumentId inDocumentId, ElementId inRepresentationId, ElementId inShapeId )
    {
      // The license is checked before journaling, so a call refused for licensing leaves no
      // journal entry.
      LicenseManager.CheckIsValid( Kernel.SX.Protection.LicenseModule.SheetMetal );

      if ( Journaling.IsOn )
      {
        Journaling.WriteCall( "ZalsaNiaDesignHost", "Unfoldings", "SetPartToUnfold" );
        Journaling.WriteArgument( "inDocumentId", inDocumentId );
        Journaling.WriteArgument( "inRepresentationId", inRepresentationId );
        Journaling.WriteArgument( "inShapeId", inShapeId );
      }

      // An empty representation id is journaled but changes nothing, and no modification check is
      // made for it.
      if ( inRepresentationId == ElementId.Empty )
      {
        return;
      }

      ApplicationHost.CheckModifying();

      // Get representation
      RepresentationEntity representation = ElementsHost.FindElement( inRepresentationId ) as RepresentationEntity;
      if ( representation == null )
      {
        throw new Exception( "Invalid representation entity." );
      }
      // Only representations inside a part document are accepted, because the modifications
      // management at the end links that part document to the unfolding document.
      PartDocument partDocument = representation.Document as PartDocument;
      if ( partDocument == null )
      {
        throw new Exception( "Representation must be into a part." );
      }
      // Get shape to include
      List<ShapeEntity> shapeList = IncludePartToUnfoldOperation.GetAllSheetMetalShapesInRepresentation( representation );
      // Only the representation's sheet-metal shapes are eligible; if there are none, there is
      // nothing to unfold.
      if ( shapeList.IsEmpty )
      {
        throw new Exception( "No shape to include." );
      }

      ShapeEntity shape = null;
      // Without a shape id, the first eligible shape is used; an explicit id must name one of the
      // eligible shapes.
      if ( inShapeId == ElementId.Empty )
      {
        shape = shapeList[ 0 ];
      }
      else
      {
        shape = ElementsHost.FindElement( inShapeId ) as ShapeEntity;
        if ( shape == null || !shapeList.Contains( shape ) )
        {
          throw new Exception( "Invalid shape to include" );
        }
      }

      // Get unfolding document
      UnfoldingDocument unfoldingDocument = DocumentsHost.FindDocument( inDocumentId ) as UnfoldingDocument;
      if ( unfoldingDocument == null )
      {
        throw new Exception( "Invalid unfolding document." );
      }
      IncludePartToUnfoldOperation inclusionOperation = unfoldingDocument.Elements["$ZalsaNia.Cad.Design.DB.SheetMetal.Unfolding.ElementName.IncludePartToUnfold"] as IncludePartToUnfoldOperation;
      // When the document has no inclusion operation yet, a new one is built here and created
      // further down.
      if ( inclusionOperation == null )
      {
        inclusionOperation = new IncludePartToUnfoldOperation( unfoldingDocument, 0 );
      }

      // Part inclusion operation
      inclusionOperation.Representation = representation;
      // After the representation and shape are assigned, the instance maker is rebuilt for them,
      // and its signature is refreshed when one exists.
      inclusionOperation.Shape = shape;
      inclusionOperation.SetInstanceMaker();
      if ( inclusionOperation.InstanceMaker != null )
      {
        inclusionOperation.InstanceMaker.UpdateSignature();
      }

      // A new operation becomes the first operation of the modeling stage; an existing one is
      // marked for re-execution instead, and the document's material management is adjusted.
      if ( !inclusionOperation.IsCreated )
      {
        inclusionOperation.CreateAsFirstOperationInModelingStage();
      }
      else
      {
        inclusionOperation.NeedsExecuting = true;
        unfoldingDocument.AdjustMaterialManagement( true );
      }

      // Create or update the modifications management
      ModificationsManagementOperation.CreateOrUpdateModificationsManagementOperationInInclusionDocument( partDocument, unfoldingDocument );
    }
  }
}
