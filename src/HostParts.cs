/*
 * Exposes part documents to the automation layer. Each method turns a DocumentId into a document
 * through DocumentsHost.FindDocument, casts it to PartDocument, and reads or writes settings held
 * by the part's operations: material, coating, finishing, enclosing box and enclosing cylinder.
 * References cross this boundary as DocumentId and ElementId values, and geometric values pass
 * through the Smart*Converter ToAutomating and FromAutomating pairs. Every setter writes its call
 * and arguments to the journal when Journaling.IsOn, before any lookup or change, so a call that
 * then throws is still journaled. The class keeps no state of its own; all state lives in the
 * documents.
 */
using System.Windows.Forms;
using ZalsaNia.Cad.Design.DB.Analysis;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Materials.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.Automating.Host.Exceptions;

namespace ZalsaNia.Cad.Design.Automating.Host
{
  /// <summary>
  /// Implements IParts with no fields, so each call works only from its arguments and the documents
  /// they identify.
  /// </summary>
  [ExceptionMappingBehavior]
  internal class HostParts : IParts
  {
    /// <summary>
    /// is the document a part document?
    /// </summary>
    public bool IsPart(DocumentId inDocumentId)
    {
      // Compares the exact runtime type, so an instance of a class derived from PartDocument gives
      // false here, unlike the is test in IsDerivedPart.
      return DocumentsHost.FindDocument(inDocumentId).GetType() == typeof(PartDocument);
    }

    /// <summary>
    /// is the document a derived part document?
    /// </summary>
    public bool IsDerivedPart(DocumentId inDocumentId)
    {
      // A document that is not a PartDocument gives false rather than throwing; a part counts as
      // derived only while its DerivationOperation is non-null.
      return DocumentsHost.FindDocument(inDocumentId) is PartDocument lDoc && lDoc.DerivationOperation != null;
    }

    /// <summary>
    /// get the shape modelling material (if any)
    /// </summary>
    public DocumentId GetMaterial(DocumentId inDocumentId)
    {
      // The cast throws InvalidCastException when the id names a document that is not a
      // PartDocument, as do the same casts throughout this class. A part with no material maps to
      // DocumentId.Empty, which SetMaterial in turn reads as a request to clear the material.
      MaterialDocument lMaterialDocument = ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.MaterialDocument;
      if (lMaterialDocument != null)
        return DocumentsHost.MakeDocumentId(lMaterialDocument);
      else
        return DocumentId.Empty;
    }

    /// <summary>
    /// Reads the flag from the same MaterialManagementOperation that GetMaterial and SetMaterial
    /// use.
    /// </summary>
    public bool IsMaterialDerived(DocumentId inDocumentId)
    {
      return ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.IsMaterialDerived;
    }

    /// <summary>
    /// set the shape modelling material
    /// </summary>
    public void SetMaterial(DocumentId inDocumentId, DocumentId inMaterialDocumentId)
    {
      if (Journaling.IsOn)
      {
        Journaling.WriteCall("ZalsaNiaDesignHost", "Parts", "SetMaterial");
        Journaling.WriteArgument("inDocumentId", inDocumentId);
        Journaling.WriteArgument("inMaterialDocumentId", inMaterialDocumentId);
      }
      // Runs after journaling and before any lookup or assignment; if it throws, the call is
      // already journaled but the part's material is unchanged.
      ApplicationHost.CheckModifying();
      PartDocument lDoc = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      // An empty id clears the material by assigning null. Any other id must name a
      // MaterialDocument, or the cast throws before the part is touched.
      if (!inMaterialDocumentId.IsEmpty)
      {
        MaterialDocument lMaterial = (MaterialDocument) DocumentsHost.FindDocument(inMaterialDocumentId);
        lDoc.MaterialManagementOperation.MaterialDocument = lMaterial;
      }
      else
        lDoc.MaterialManagementOperation.MaterialDocument = null;
    }

    /// <summary>
    /// get the coating modelling material (if any)
    /// </summary>
    public DocumentId GetCoating(DocumentId inDocumentId)
    {
      // Same lookup as GetMaterial, but for the coating slot; no coating gives DocumentId.Empty.
      CoatingDocument lCoatingDocument = ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.CoatingDocument;
      if (lCoatingDocument != null)
        return DocumentsHost.MakeDocumentId(lCoatingDocument);
      else
        return DocumentId.Empty;
    }

    /// <summary>
    /// Reads the coating flag from the part's MaterialManagementOperation, so a non-part id fails
    /// at the cast.
    /// </summary>
    public bool IsCoatingDerived(DocumentId inDocumentId)
    {
      return ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.IsCoatingDerived;
    }

    /// <summary>
    /// set the coating modelling material
    /// </summary>
    public void SetCoating(DocumentId inDocumentId, DocumentId inCoatingDocumentId)
    {
      if (Journaling.IsOn)
      {
        Journaling.WriteCall("ZalsaNiaDesignHost", "Parts", "SetCoating");
        Journaling.WriteArgument("inDocumentId", inDocumentId);
        Journaling.WriteArgument("inCoatingDocumentId", inCoatingDocumentId);
      }
      ApplicationHost.CheckModifying();
      PartDocument lDoc = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      // An empty id clears the coating. A non-empty id must name a CoatingDocument, and the cast
      // happens before the assignment, so a wrong id leaves the coating as it was.
      if (!inCoatingDocumentId.IsEmpty)
      {
        CoatingDocument lCoating = (CoatingDocument) DocumentsHost.FindDocument(inCoatingDocumentId);
        lDoc.MaterialManagementOperation.CoatingDocument = lCoating;
      }
      else
        lDoc.MaterialManagementOperation.CoatingDocument = null;
    }

    /// <summary>
    /// get the finishing modelling material (if any)
    /// </summary>
    public DocumentId GetFinishing(DocumentId inDocumentId)
    {
      // Same lookup as GetMaterial, for the finishing slot, returning DocumentId.Empty when none
      // is set.
      FinishingDocument lFinishingDocument = ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.FinishingDocument;
      if (lFinishingDocument != null)
        return DocumentsHost.MakeDocumentId(lFinishingDocument);
      else
        return DocumentId.Empty;
    }

    /// <summary>
    /// Reads the finishing flag from the part's MaterialManagementOperation.
    /// </summary>
    public bool IsFinishingDerived(DocumentId inDocumentId)
    {
      return ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).MaterialManagementOperation.IsFinishingDerived;
    }

    /// <summary>
    /// set the finishing modelling material
    /// </summary>
    public void SetFinishing(DocumentId inDocumentId, DocumentId inFinishingDocumentId)
    {
      if (Journaling.IsOn)
      {
        Journaling.WriteCall("ZalsaNiaDesignHost", "Parts", "SetFinishing");
        Journaling.WriteArgument("inDocumentId", inDocumentId);
        Journaling.WriteArgument("inFinishingDocumentId", inFinishingDocumentId);
      }
      ApplicationHost.CheckModifying();
      PartDocument lDoc = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      // An empty id clears the finishing. Otherwise the id must name a FinishingDocument; the cast
      // throws before any change if it does not.
      if (!inFinishingDocumentId.IsEmpty)
      {
        FinishingDocument lFinishing = (FinishingDocument) DocumentsHost.FindDocument(inFinishingDocumentId);
        lDoc.MaterialManagementOperation.FinishingDocument = lFinishing;
      }
      else
        lDoc.MaterialManagementOperation.FinishingDocument = null;
    }

    public void GetEnclosingBoxManagement(DocumentId inDocumentId, out EnclosingBoxManagementType outType, out SmartFrame3D outAlignmentFrame, out SmartFrame3D outBoxFrame, out SmartReal outBoxXSize, out SmartReal outBoxYSize, out SmartReal outBoxZSize)
    {
      // All out values start null, so only those matching the returned type carry values.
      // Unmanaged and AutomaticallyComputed return all five as null.
      outAlignmentFrame = null;
      outBoxFrame = null;
      outBoxXSize = null;
      outBoxYSize = null;
      outBoxZSize = null;
      PartEnclosingBoxManagementOperation lOperation = ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).EnclosingBoxManagementOperation;
      // A part with no box operation is reported as Unmanaged, the same as one whose operation has
      // IsBoxManaged false.
      if (lOperation == null || !lOperation.IsBoxManaged)
      {
        outType = EnclosingBoxManagementType.Unmanaged;
      }
      else
      {
        // Automatic mode has two outcomes. With an AlignmentBoxFrame set, only outAlignmentFrame
        // is filled and the type is AutomaticallyComputedWithAlignment; without one, nothing is
        // filled.
        if (lOperation.IsBoxAutomatic)
        {
          if (lOperation.AlignmentBoxFrame != null)
          {
            outAlignmentFrame = SmartFrame3DConverter.ToAutomating(lOperation.AlignmentBoxFrame);
            outType = EnclosingBoxManagementType.AutomaticallyComputedWithAlignment;
          }
          else
            outType = EnclosingBoxManagementType.AutomaticallyComputed;
        }
        else
        {
          // Manual mode returns the frame and all three sizes, each converted to the automating
          // form.
          outBoxFrame = SmartFrame3DConverter.ToAutomating(lOperation.ManualBoxFrame);
          outBoxXSize = SmartRealConverter.ToAutomating(lOperation.ManualBoxXSize);
          outBoxYSize = SmartRealConverter.ToAutomating(lOperation.ManualBoxYSize);
          outBoxZSize = SmartRealConverter.ToAutomating(lOperation.ManualBoxZSize);
          outType = EnclosingBoxManagementType.Manual;
        }
      }
    }

    public ElementId GetEnclosingBoxFrame(DocumentId inDocumentId)
    {
      // Returns the id of the part's box frame entity itself, rather than a converted value as
      // GetEnclosingBoxManagement does.
      return ElementsHost.MakeElementId(((PartDocument) DocumentsHost.FindDocument(inDocumentId)).EnclosingBoxFrameEntity);
    }

    public void GetEnclosingBoxParameters(DocumentId inDocumentId, out ElementId outBoxXSize, out ElementId outBoxYSize, out ElementId outBoxZSize)
    {
      PartDocument lDoc = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      // Each size is returned as the id of its parameter entity, so callers can reference the
      // parameters rather than copy their values.
      outBoxXSize = ElementsHost.MakeElementId(lDoc.EnclosingBoxXSizeParameterEntity);
      outBoxYSize = ElementsHost.MakeElementId(lDoc.EnclosingBoxYSizeParameterEntity);
      outBoxZSize = ElementsHost.MakeElementId(lDoc.EnclosingBoxZSizeParameterEntity);
    }

    public void SetEnclosingBoxManagement(DocumentId inDocumentId, EnclosingBoxManagementType inType, SmartFrame3D inAlignmentFrame, SmartFrame3D inBoxFrame, SmartReal inBoxXSize, SmartReal inBoxYSize, SmartReal inBoxZSize)
    {
      if (Journaling.IsOn)
      {
        Journaling.WriteCall("ZalsaNiaDesignHost", "Parts", "SetEnclosingBoxManagement");
        Journaling.WriteArgument("inDocumentId", inDocumentId);
        Journaling.WriteArgument("inType", typeof (EnclosingBoxManagementType), inType);
        Journaling.WriteArgument("inAlignmentFrame", inAlignmentFrame);
        Journaling.WriteArgument("inBoxFrame", inBoxFrame);
        Journaling.WriteArgument("inBoxXSize", inBoxXSize);
        Journaling.WriteArgument("inBoxYSize", inBoxYSize);
        Journaling.WriteArgument("inBoxZSize", inBoxZSize);
      }
      PartDocument lDocument = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      PartEnclosingBoxManagementOperation lOperation = lDocument.EnclosingBoxManagementOperation;
      // Unmanaged only clears IsBoxManaged and leaves the stored alignment and manual values as
      // they are; the managed types below overwrite them.
      if (inType == EnclosingBoxManagementType.Unmanaged)
      {
        lOperation.IsBoxManaged = false;
      }
      else
      {
        lOperation.IsBoxManaged = true;
        // The alignment frame is kept only for AutomaticallyComputedWithAlignment. Manual and
        // AutomaticallyComputed set it to null, so an earlier alignment frame does not survive a
        // change of type.
        if (inType == EnclosingBoxManagementType.AutomaticallyComputedWithAlignment)
        {
          lOperation.AlignmentBoxFrame = SmartFrame3DConverter.FromAutomating(inAlignmentFrame);
        }
        else
          lOperation.AlignmentBoxFrame = null;
        // Manual stores the frame and the three sizes, converting the sizes against this part
        // document; both automatic types set all four manual values to null.
        if (inType == EnclosingBoxManagementType.Manual)
        {
          lOperation.ManualBoxFrame = SmartFrame3DConverter.FromAutomating(inBoxFrame);
          lOperation.ManualBoxXSize = SmartRealConverter.FromAutomating(inBoxXSize, lDocument);
          lOperation.ManualBoxYSize = SmartRealConverter.FromAutomating(inBoxYSize, lDocument);
          lOperation.ManualBoxZSize = SmartRealConverter.FromAutomating(inBoxZSize, lDocument);
        }
        else
        {
          lOperation.ManualBoxFrame = null;
          lOperation.ManualBoxXSize = null;
          lOperation.ManualBoxYSize = null;
          lOperation.ManualBoxZSize = null;
        }
      }
    }

    public void GetEnclosingCylinderManagement(DocumentId inDocumentId, out EnclosingCylinderManagementType outType, out SmartAxis3D outCylinderAxis, out SmartPoint3D outCenteringPoint, out SmartReal outCylinderDiameter, out SmartReal outCylinderLength)
    {
      // Outputs start null, as in the box getter, and an absent operation is also reported as
      // Unmanaged.
      outCylinderAxis = null;
      outCenteringPoint = null;
      outCylinderDiameter = null;
      outCylinderLength = null;
      PartEnclosingCylinderManagementOperation lOperation = ((PartDocument) DocumentsHost.FindDocument(inDocumentId)).EnclosingCylinderManagementOperation;
      if (lOperation == null || !lOperation.IsManaged)
      {
        outType = EnclosingCylinderManagementType.Unmanaged;
      }
      else
      {
        // In automatic mode the axis is still returned, read from ManualAxis, while centre,
        // diameter and length stay null; manual mode returns all four.
        if (lOperation.IsAutomatic)
        {
          outCylinderAxis = SmartAxis3DConverter.ToAutomating(lOperation.ManualAxis);
          outType = EnclosingCylinderManagementType.AutomaticallyComputed;
        }
        else
        {
          outCylinderAxis = SmartAxis3DConverter.ToAutomating(lOperation.ManualAxis);
          outCenteringPoint = SmartPoint3DConverter.ToAutomating(lOperation.ManualCenter);
          outCylinderDiameter = SmartRealConverter.ToAutomating(lOperation.ManualDiameter);
          outCylinderLength = SmartRealConverter.ToAutomating(lOperation.ManualLength);
          outType = EnclosingCylinderManagementType.Manual;
        }
      }
    }

    public ElementId GetEnclosingCylinderAxis(DocumentId inDocumentId)
    {
      // Returns the id of the part's cylinder axis entity.
      return ElementsHost.MakeElementId(((PartDocument) DocumentsHost.FindDocument(inDocumentId)).EnclosingCylinderAxisEntity);
    }

    public ElementId GetEnclosingCylinderCenterPoint(DocumentId inDocumentId)
    {
      // Returns the id of the part's cylinder centre point entity.
      return ElementsHost.MakeElementId(((PartDocument) DocumentsHost.FindDocument(inDocumentId)).EnclosingCylinderCenterPointEntity);
    }

    public void GetEnclosingCylinderParameters(DocumentId inDocumentId, out ElementId outCylinderDiameter, out ElementId outCylinderLength)
    {
      PartDocument lDoc = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      // Each value is returned as the id of its parameter entity, not as a converted value.
      outCylinderDiameter = ElementsHost.MakeElementId(lDoc.EnclosingCylinderDiameterParameterEntity);
      outCylinderLength = ElementsHost.MakeElementId(lDoc.EnclosingCylinderLengthParameterEntity);
    }

    public void SetEnclosingCylinderManagement(DocumentId inDocumentId, EnclosingCylinderManagementType inType, SmartAxis3D inCylinderAxis, SmartPoint3D inCenteringPoint, SmartReal inCylinderDiameter, SmartReal inCylinderLength)
    {
      if (Journaling.IsOn)
      {
        Journaling.WriteCall("ZalsaNiaDesignHost", "Parts", "SetEnclosingCylinderManagement");
        Journaling.WriteArgument("inDocumentId", inDocumentId);
        Journaling.WriteArgument("inType", typeof (EnclosingCylinderManagementType), inType);
        Journaling.WriteArgument("inCylinderAxis", inCylinderAxis);
        Journaling.WriteArgument("inCenteringPoint", inCenteringPoint);
        Journaling.WriteArgument("inCylinderDiameter", inCylinderDiameter);
        Journaling.WriteArgument("inCylinderLength", inCylinderLength);
      }
      PartDocument lDocument = (PartDocument) DocumentsHost.FindDocument(inDocumentId);
      PartEnclosingCylinderManagementOperation lOperation = lDocument.EnclosingCylinderManagementOperation;
      // Unmanaged only clears IsManaged on an existing operation and never creates one. A part
      // without the operation is left as it is.
      if (inType == EnclosingCylinderManagementType.Unmanaged)
      {
        if (lOperation != null)
          lOperation.IsManaged = false;
      }
      else
      {
        // Any managed type gets or creates the operation, so a part that had none gains one here.
        // The axis is stored for both automatic and manual types, which is why the getter returns
        // an axis in either mode.
        lOperation = lDocument.GetOrCreateEnclosingCylinderManagementOperation();
        lOperation.IsManaged = true;
        lOperation.ManualAxis = SmartAxis3DConverter.FromAutomating(inCylinderAxis);
        // Manual stores the centre, diameter and length, converting the two sizes against this
        // part document. AutomaticallyComputed sets all three to null.
        if (inType == EnclosingCylinderManagementType.Manual)
        {
          lOperation.ManualCenter = SmartPoint3DConverter.FromAutomating(inCenteringPoint);
          lOperation.ManualDiameter = SmartRealConverter.FromAutomating(inCylinderDiameter, lDocument);
          lOperation.ManualLength = SmartRealConverter.FromAutomating(inCylinderLength, lDocument);
        }
        else
        {
          lOperation.ManualCenter = null;
          lOperation.ManualDiameter = null;
          lOperation.ManualLength = null;
        }
      }
    }
  }
}
