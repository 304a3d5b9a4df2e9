/*
 * Implements the ITools automation interface on the host side. Each method turns the incoming
 * DocumentId, ElementId or PdmObjectId into a database object through DocumentsHost, ElementsHost
 * or the current PDM client. It then reads or changes symmetries, mirror and derived documents,
 * derivation inheritance flags or stock management, and converts any result back into an
 * identifier or an automation type. The class keeps no fields, so all state lives in the documents
 * and host registries. Methods that change something first write the call name and arguments to
 * the journal when Journaling is on, then run an ApplicationHost guard, and creating methods end
 * by journaling the identifier they return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalsaNia.Kernel.Automating;

using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Symmetries;
using ZalsaNia.Cad.Design.DB.Stocks;
using ZalsaNia.Cad.Design.DB.Derivations;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.Automating.Host.Exceptions;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Kernel.TX.Pdm;
using ZalsaNia.Kernel.DB.Parameters;
using ZalsaNia.Kernel.TX.Documents;
#pragma warning disable 1591

namespace ZalsaNia.Cad.Design.Automating.Host
{
	//##################################################################
	[ExceptionMappingBehavior]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	internal class HostTools : ITools
	{
		
		//==================================================================
		public bool IsSymmetrical(DocumentId inDocumentId)
		{
			// Whether the document counts as symmetrical is decided entirely by
			// SymmetriesFolderEntity.IsSymmetrical; this method only resolves the identifier and
			// passes the result back.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			// The as cast gives null rather than throwing when the found document is not a
			// DesignDocument, and that null is passed on unchanged.
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			bool tmpIsSymmetrical;
			tmpIsSymmetrical=SymmetriesFolderEntity.IsSymmetrical(tmpDoc);
			
			return tmpIsSymmetrical;
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public List<ElementId> GetSymmetries(DocumentId inDocumentId)
		{
			// Collects the element identifiers of the symmetry entities held by the document's
			// symmetries folder, in the order DeepEntities yields them.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			System.Collections.Generic.List<ElementId> tmpOutSymmetryIds;
			// The list is created before the folder lookup so that both return paths hand back a
			// list, never null.
			tmpOutSymmetryIds=new System.Collections.Generic.List<ElementId>();
			
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetriesFolderEntity tmpFolder;
			tmpFolder=SymmetriesFolderEntity.GetFolder(tmpDoc);
			
			// A document with no symmetries folder yet has no symmetries, so the empty list is
			// returned and callers can iterate without a null check.
			if ((tmpFolder==null))
			{
				return tmpOutSymmetryIds;
			}
			// DeepEntities can hold entities of other kinds, so each one is type-tested and only
			// those that are SymmetryEntity instances are turned into identifiers.
			foreach (Kernel.DB.Entities.Entity tmpEnt in tmpFolder.DeepEntities)
			{
				if ((tmpEnt is SymmetryEntity))
				{
					tmpOutSymmetryIds.Add(ElementsHost.MakeElementId(tmpEnt));
				}
			}
			return tmpOutSymmetryIds;
		}
		
		//==================================================================
		public SymmetryType GetSymmetryType(ElementId inElementId)
		{
			// Maps a symmetry element to its SymmetryType by testing its runtime type against the
			// two concrete symmetry kinds.
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetryEntity tmpSymmetry;
			tmpSymmetry=ElementsHost.FindElement(inElementId) as SymmetryEntity;
			
			// Null here covers both an identifier that resolves to nothing and an element that is
			// not a SymmetryEntity; both report Undefined.
			if ((tmpSymmetry==null))
			{
				return SymmetryType.Undefined;
			}
			// The plane test runs before the revolution test, so an entity matching the plane type
			// is always reported as Plane.
			if ((tmpSymmetry is PlaneSymmetryEntity))
			{
				return SymmetryType.Plane;
			}
			if ((tmpSymmetry is RevolutionSymmetryEntity))
			{
				return SymmetryType.Revolution;
			}
			// A SymmetryEntity of neither kind yields the value -1 cast to SymmetryType, which
			// callers can tell apart from Undefined and from the two named kinds.
			return unchecked((SymmetryType)(-1));
		}
		
		//==================================================================
		public void GetPlaneSymmetry(ElementId inElementId, out SmartPlane3D outPlane)
		{
			// The direct cast throws InvalidCastException when the element exists but is not a
			// plane symmetry, so callers should check GetSymmetryType first.
			ZalsaNia.Cad.Design.DB.Symmetries.PlaneSymmetryEntity tmpSymmetry;
			tmpSymmetry=(PlaneSymmetryEntity)(ElementsHost.FindElement(inElementId));
			
			// The database plane is converted into the automation SmartPlane3D form that the out
			// parameter carries.
			outPlane=SmartPlane3DConverter.ToAutomating(tmpSymmetry.Plane);
		}
		
		//==================================================================
		public void SetPlaneSymmetry(ElementId inElementId, SmartPlane3D inPlane)
		{
			// The call and both arguments are journaled before the ApplicationHost guard runs, so
			// the journal records the attempt even when the guard throws.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "SetPlaneSymmetry");
				Journaling.WriteArgument("inElementId", inElementId);
				Journaling.WriteArgument("inPlane", inPlane);
			}
			
			// Runs before the element is looked up; if the guard throws, the symmetry keeps its
			// old plane.
			ApplicationHost.CheckModifying();
			
			ZalsaNia.Cad.Design.DB.Symmetries.PlaneSymmetryEntity tmpSymmetry;
			// As in GetPlaneSymmetry, the direct cast requires the element to be a plane symmetry.
			tmpSymmetry=(PlaneSymmetryEntity)(ElementsHost.FindElement(inElementId));
			
			// The incoming automation plane is converted to the database form and assigned in one
			// step.
			tmpSymmetry.Plane=SmartPlane3DConverter.FromAutomating(inPlane);
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public ElementId CreatePlaneSymmetry(DocumentId inDocumentId, SmartPlane3D inPlane)
		{
			// The document identifier and the plane are journaled; the new element's identifier is
			// journaled at the end, once it exists.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "CreatePlaneSymmetry");
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inPlane", inPlane);
			}
			
			ApplicationHost.CheckModifying();
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			// The as cast gives null when the document is not a DesignDocument, and that null is
			// passed to the entity constructor below.
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			ZalsaNia.Cad.Design.DB.Symmetries.PlaneSymmetryEntity tmpSymmetry;
			// The entity is built and given its plane before it is added to the folder, so the
			// folder never holds a symmetry without geometry.
			tmpSymmetry=new PlaneSymmetryEntity(tmpDoc, 0);
			
			tmpSymmetry.Plane=SmartPlane3DConverter.FromAutomating(inPlane);
			
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetriesFolderEntity tmpFolder;
			// GetOrCreateFolder makes the symmetries folder on the first symmetry of a document
			// and reuses it afterwards.
			tmpFolder=SymmetriesFolderEntity.GetOrCreateFolder(tmpDoc);
			
			tmpFolder.AddEntity(tmpSymmetry);
			
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetryCreation tmpFeature;
			// A SymmetryCreation feature is built over the same document and entity, and Create is
			// called only after the entity sits in the folder.
			tmpFeature=new SymmetryCreation(tmpDoc, 0, tmpSymmetry);
			
			tmpFeature.Create();
			
			ElementId tmpOutSymmetryId;
			// The identifier is made from the entity itself, not from the creation feature, so it
			// can be passed straight to GetPlaneSymmetry or SetPlaneSymmetry.
			tmpOutSymmetryId=ElementsHost.MakeElementId(tmpSymmetry);
			
			if (Journaling.IsOn)
			{
				// The return value is journaled with a null argument name, which closes the
				// journal entry started by WriteCall above.
				Journaling.WriteArgument(null, tmpOutSymmetryId);
			}
			
			return tmpOutSymmetryId;
		}
		
		//==================================================================
		public void GetRevolutionSymmetry(ElementId inElementId, out SmartAxis3D outAxis)
		{
			// The direct cast throws InvalidCastException for any element that is not a revolution
			// symmetry; GetSymmetryType tells the kinds apart.
			ZalsaNia.Cad.Design.DB.Symmetries.RevolutionSymmetryEntity tmpSymmetry;
			tmpSymmetry=(RevolutionSymmetryEntity)(ElementsHost.FindElement(inElementId));
			
			// The database axis is converted to the automation SmartAxis3D form for the out
			// parameter.
			outAxis=SmartAxis3DConverter.ToAutomating(tmpSymmetry.Axis);
		}
		
		//==================================================================
		public void SetRevolutionSymmetry(ElementId inElementId, SmartAxis3D inAxis)
		{
			// Journaling comes before the guard here too, matching SetPlaneSymmetry.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "SetRevolutionSymmetry");
				Journaling.WriteArgument("inElementId", inElementId);
				Journaling.WriteArgument("inAxis", inAxis);
			}
			
			// Runs before the lookup, so a failing guard leaves the axis unchanged.
			ApplicationHost.CheckModifying();
			
			ZalsaNia.Cad.Design.DB.Symmetries.RevolutionSymmetryEntity tmpSymmetry;
			tmpSymmetry=(RevolutionSymmetryEntity)(ElementsHost.FindElement(inElementId));
			
			// The automation axis is converted to the database form and assigned to the existing
			// entity.
			tmpSymmetry.Axis=SmartAxis3DConverter.FromAutomating(inAxis);
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public ElementId CreateRevolutionSymmetry(DocumentId inDocumentId, SmartAxis3D inAxis)
		{
			// Same sequence as CreatePlaneSymmetry with an axis instead of a plane: journal,
			// guard, build the entity, file it, create the feature, return and journal the
			// identifier.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "CreateRevolutionSymmetry");
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inAxis", inAxis);
			}
			
			ApplicationHost.CheckModifying();
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			ZalsaNia.Cad.Design.DB.Symmetries.RevolutionSymmetryEntity tmpSymmetry;
			// The axis is set on the new entity before it is added to the folder, as in the plane
			// case.
			tmpSymmetry=new RevolutionSymmetryEntity(tmpDoc, 0);
			
			tmpSymmetry.Axis=SmartAxis3DConverter.FromAutomating(inAxis);
			
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetriesFolderEntity tmpFolder;
			// The same symmetries folder holds plane and revolution symmetries alike, which is why
			// GetSymmetries returns both kinds.
			tmpFolder=SymmetriesFolderEntity.GetOrCreateFolder(tmpDoc);
			
			tmpFolder.AddEntity(tmpSymmetry);
			
			ZalsaNia.Cad.Design.DB.Symmetries.SymmetryCreation tmpFeature;
			tmpFeature=new SymmetryCreation(tmpDoc, 0, tmpSymmetry);
			
			// Create runs only after the entity has been added to the folder.
			tmpFeature.Create();
			
			ElementId tmpOutSymmetryId;
			tmpOutSymmetryId=ElementsHost.MakeElementId(tmpSymmetry);
			
			if (Journaling.IsOn)
			{
				Journaling.WriteArgument(null, tmpOutSymmetryId);
			}
			
			return tmpOutSymmetryId;
		}
		
		//==================================================================
		public DocumentId SearchSymmetricalDocument(DocumentId inDocumentId)
		{
			// Looks up the document's symmetrical counterpart and maps a missing counterpart to
			// DocumentId.Empty instead of null.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpSymmDoc;
			// The found document must be a DesignDocument; otherwise the as cast above gives null
			// and this call throws NullReferenceException.
			tmpSymmDoc=tmpDoc.SearchSymmetricalDocument();
			
			DocumentId tmpOutSymmetricalDocumentId;
			// No counterpart gives DocumentId.Empty, and any other result is registered through
			// MakeDocumentId.
			if ((tmpSymmDoc==null))
			{
				tmpOutSymmetricalDocumentId=DocumentId.Empty;
			}
			else
			{
				tmpOutSymmetricalDocumentId=DocumentsHost.MakeDocumentId(tmpSymmDoc);
			}
			return tmpOutSymmetricalDocumentId;
		}
		
		//==================================================================
		public DocumentId SearchMirrorDocument(DocumentId inDocumentId)
		{
			// Same shape as SearchSymmetricalDocument, but asks the document for its mirror
			// document instead.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDerivedDoc;
			// This call also needs a non-null DesignDocument, so the document must be of that
			// type.
			tmpDerivedDoc=tmpDoc.SearchMirrorDocument();
			
			DocumentId tmpOutMirrorDocumentId;
			// A document with no mirror reports DocumentId.Empty.
			if ((tmpDerivedDoc==null))
			{
				tmpOutMirrorDocumentId=DocumentId.Empty;
			}
			else
			{
				tmpOutMirrorDocumentId=DocumentsHost.MakeDocumentId(tmpDerivedDoc);
			}
			return tmpOutMirrorDocumentId;
		}
		
		//==================================================================
		public bool IsMirror(DocumentId inDocumentId)
		{
			// Unlike the Search methods, this check tolerates a document that is not a
			// DesignDocument and reports false instead of throwing.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			bool tmpOutIsMirror;
			if ((tmpDoc==null))
			{
				tmpOutIsMirror=false;
			}
			else
			{
				// A document with no DerivationOperation is not derived at all and therefore
				// cannot be a mirror.
				if ((tmpDoc.DerivationOperation==null))
				{
					tmpOutIsMirror=false;
				}
				else
				{
					// A derived document is a mirror only when its derivation operation says so; a
					// plain derived document gives false.
					tmpOutIsMirror=tmpDoc.DerivationOperation.IsMirroring;
				}
				
			}
			
			return tmpOutIsMirror;
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public DocumentId CreateMirrorDocument(PdmObjectId inOwnerId, DocumentId inDocumentId, bool inUseDefaultTemplate)
		{
			// The owner, source document and template flag are journaled; the new document's
			// identifier is journaled once it exists.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "CreateMirrorDocument");
				Journaling.WriteArgument("inOwnerId", inOwnerId);
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inUseDefaultTemplate", inUseDefaultTemplate);
			}
			
			// This creator calls CheckNotModifying, not CheckModifying; CreateDerivedDocument does
			// the same.
			ApplicationHost.CheckNotModifying();
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDerivedDoc;
			// The direct cast throws InvalidCastException when the document is not a
			// DesignDocument.
			tmpDerivedDoc=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpSymmDoc;
			tmpSymmDoc=tmpDerivedDoc.SearchSymmetricalDocument();
			
			// The check runs before the vault lookup and before the PDM sequence opens, so a
			// refused request does no PDM work.
			if ((tmpSymmDoc != null))
			{
				throw new System.Exception("Creating a mirror document of a document that already has a symmetrical document is not allowed.");
			}
			
			Kernel.TX.Pdm.INodeObject tmpOwnerNodeObject;
			// The owner is looked up in the vault by inOwnerId.Id and cast directly to
			// INodeObject, which throws InvalidCastException if the vault object is not a node.
			tmpOwnerNodeObject=(INodeObject)(PdmClientStore.CurrentPdmClient.SearchObjectInVault(inOwnerId.Id));
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpOutDoc;
			// The using block disposes the sequence on every exit; Terminate below is reached only
			// when a mirrored document was made.
			using (IPdmSequence tmpCreateMirrorDocumentSequence = PdmClientStore.CurrentPdmClient.MakePdmSequence("ZalsaNiaDesignHost.Tools.CreateMirrorDocument()"))
			{
				// The part type is tested before the assembly type, and each kind calls its own
				// mirroring method with the same owner and template flag.
				if ((tmpDerivedDoc is PartDocument))
				{
					tmpOutDoc=(tmpDerivedDoc as PartDocument).MakeMirroredPart(tmpOwnerNodeObject, inUseDefaultTemplate);
				}
				else
				{
					if ((tmpDerivedDoc is AssemblyDocument))
					{
						tmpOutDoc=(tmpDerivedDoc as AssemblyDocument).MakeMirroredAssembly(tmpOwnerNodeObject, inUseDefaultTemplate);
					}
					else
					{
						// This throw occurs inside the sequence, so it is disposed without
						// Terminate being called.
						throw new System.Exception("Document must be a part or an assembly.");
					}
				}
				
				// Terminate is the last step inside the sequence, after the new document exists.
				tmpCreateMirrorDocumentSequence.Terminate();
			}
			
			DocumentId tmpOutMirrorDocumentId;
			// The identifier is made after the sequence has been disposed.
			tmpOutMirrorDocumentId=DocumentsHost.MakeDocumentId(tmpOutDoc);
			
			if (Journaling.IsOn)
			{
				// The return value is journaled with a null name, closing this call's journal
				// entry.
				Journaling.WriteArgument(null, tmpOutMirrorDocumentId);
			}
			
			return tmpOutMirrorDocumentId;
		}
		
		//==================================================================
		public bool IsDerived(DocumentId inDocumentId)
		{
			// Being derived means having a DerivationOperation; a document that is not a
			// DesignDocument reports false.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=DocumentsHost.FindDocument(inDocumentId) as DesignDocument;
			
			bool tmpOutIsDerived;
			if ((tmpDoc==null))
			{
				tmpOutIsDerived=false;
			}
			else
			{
				// Mirror documents also have a DerivationOperation, so IsDerived is true for them
				// as well.
				tmpOutIsDerived=!(tmpDoc.DerivationOperation==null);
			}
			
			return tmpOutIsDerived;
		}
		
		//==================================================================
		public DocumentId GetBaseDocument(DocumentId inDocumentId)
		{
			// The direct cast throws InvalidCastException when the document is not a
			// DesignDocument, unlike the null-tolerant IsDerived.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDerivedDoc;
			tmpDerivedDoc=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Derivations.DerivationOperation tmpDeriveOperation;
			tmpDeriveOperation=tmpDerivedDoc.DerivationOperation;
			
			DocumentId tmpOutBaseDocumentId;
			// A non-derived document has no base, so DocumentId.Empty is returned.
			if ((tmpDeriveOperation==null))
			{
				tmpOutBaseDocumentId=DocumentId.Empty;
				
			}
			else
			{
				// The operation's BaseDocument is registered through MakeDocumentId to give the
				// caller an identifier.
				tmpOutBaseDocumentId=DocumentsHost.MakeDocumentId(tmpDeriveOperation.BaseDocument);
			}
			return tmpOutBaseDocumentId;
		}
		
		//==================================================================
		public void GetDerivationInheritances(DocumentId inDocumentId, out bool outName, out bool outDescription, out bool outCode, out bool outPartNumber, out bool outComplementaryPartNumber, out bool outManufacturer, out bool outManufacturerPartNumber, out bool outComment, out List<ElementId> outOtherSystemParameters, out bool outNonSystemParameters, out bool outPoints, out bool outAxes, out bool outPlanes, out bool outFrames, out bool outSketches, out bool outShapes, out bool outPublishings, out bool outFunctions, out bool outSymmetries, out bool outUnsectionabilities, out bool outRepresentations, out bool outSets, out bool outCameras)
		{
			// Reads every inheritance flag of the document's derivation in one call; the document
			// must be derived.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Derivations.DerivationOperation tmpDerivationOperation;
			// A null operation, meaning a non-derived document, makes the first flag read below
			// throw NullReferenceException.
			tmpDerivationOperation=tmpDoc.DerivationOperation;
			
			outName=tmpDerivationOperation.InheritsName;
			
			outDescription=tmpDerivationOperation.InheritsDescription;
			
			outCode=tmpDerivationOperation.InheritsCode;
			
			outPartNumber=tmpDerivationOperation.InheritsPartNumber;
			
			outComplementaryPartNumber=tmpDerivationOperation.InheritsComplementaryPartNumber;
			
			outManufacturer=tmpDerivationOperation.InheritsManufacturer;
			
			outManufacturerPartNumber=tmpDerivationOperation.InheritsManufacturerPartNumber;
			
			outComment=tmpDerivationOperation.InheritsComment;
			
			// GetInheritedOtherSystemParameters fills a list supplied by the caller, so a kernel
			// list is created first and converted afterwards.
			ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.DB.Parameters.ParameterEntity> tmpInheritedOtherSystemParameters;
			tmpInheritedOtherSystemParameters=new ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.DB.Parameters.ParameterEntity>();
			
			tmpDerivationOperation.GetInheritedOtherSystemParameters(tmpInheritedOtherSystemParameters);
			
			System.Collections.Generic.List<ElementId> tmpOutOtherSystemParameters;
			tmpOutOtherSystemParameters=new System.Collections.Generic.List<ElementId>();
			
			// Each inherited parameter entity becomes an ElementId, in the same order, in a fresh
			// list owned by the caller.
			foreach (ZalsaNia.Kernel.DB.Parameters.ParameterEntity tmpParam in tmpInheritedOtherSystemParameters)
			{
				tmpOutOtherSystemParameters.Add(ElementsHost.MakeElementId(tmpParam));
			}
			outOtherSystemParameters=tmpOutOtherSystemParameters;
			
			// The out name differs from the property read here: non-system parameters map to
			// InheritsParameters.
			outNonSystemParameters=tmpDerivationOperation.InheritsParameters;
			
			outPoints=tmpDerivationOperation.InheritsPoints;
			
			outAxes=tmpDerivationOperation.InheritsAxes;
			
			outPlanes=tmpDerivationOperation.InheritsPlanes;
			
			outFrames=tmpDerivationOperation.InheritsFrames;
			
			outSketches=tmpDerivationOperation.InheritsSketches;
			
			outShapes=tmpDerivationOperation.InheritsShapes;
			
			outPublishings=tmpDerivationOperation.InheritsPublishings;
			
			outFunctions=tmpDerivationOperation.InheritsFunctions;
			
			outSymmetries=tmpDerivationOperation.InheritsSymmetries;
			
			outUnsectionabilities=tmpDerivationOperation.InheritsUnsectionabilities;
			
			outRepresentations=tmpDerivationOperation.InheritsRepresentations;
			
			outSets=tmpDerivationOperation.InheritsSets;
			
			outCameras=tmpDerivationOperation.InheritsCameras;
		}
		
		//==================================================================
		public void SetDerivationInheritances(DocumentId inDocumentId, bool inName, bool inDescription, bool inCode, bool inPartNumber, bool inComplementaryPartNumber, bool inManufacturer, bool inManufacturerPartNumber, bool inComment, List<ElementId> inOtherSystemParameters, bool inNonSystemParameters, bool inPoints, bool inAxes, bool inPlanes, bool inFrames, bool inSketches, bool inShapes, bool inPublishings, bool inFunctions, bool inSymmetries, bool inUnsectionabilities, bool inRepresentations, bool inSets, bool inCameras)
		{
			// All 23 inheritance arguments, including the parameter id list, are journaled before
			// the guard runs.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "SetDerivationInheritances");
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inName", inName);
				Journaling.WriteArgument("inDescription", inDescription);
				Journaling.WriteArgument("inCode", inCode);
				Journaling.WriteArgument("inPartNumber", inPartNumber);
				Journaling.WriteArgument("inComplementaryPartNumber", inComplementaryPartNumber);
				Journaling.WriteArgument("inManufacturer", inManufacturer);
				Journaling.WriteArgument("inManufacturerPartNumber", inManufacturerPartNumber);
				Journaling.WriteArgument("inComment", inComment);
				Journaling.WriteArgument("inOtherSystemParameters", inOtherSystemParameters);
				Journaling.WriteArgument("inNonSystemParameters", inNonSystemParameters);
				Journaling.WriteArgument("inPoints", inPoints);
				Journaling.WriteArgument("inAxes", inAxes);
				Journaling.WriteArgument("inPlanes", inPlanes);
				Journaling.WriteArgument("inFrames", inFrames);
				Journaling.WriteArgument("inSketches", inSketches);
				Journaling.WriteArgument("inShapes", inShapes);
				Journaling.WriteArgument("inPublishings", inPublishings);
				Journaling.WriteArgument("inFunctions", inFunctions);
				Journaling.WriteArgument("inSymmetries", inSymmetries);
				Journaling.WriteArgument("inUnsectionabilities", inUnsectionabilities);
				Journaling.WriteArgument("inRepresentations", inRepresentations);
				Journaling.WriteArgument("inSets", inSets);
				Journaling.WriteArgument("inCameras", inCameras);
			}
			
			// The guard runs before any flag is written, so if it throws the derivation is left as
			// it was.
			ApplicationHost.CheckModifying();
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDoc;
			tmpDoc=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Derivations.DerivationOperation tmpDerivationOperation;
			// The document must be derived; a null operation makes the first assignment throw
			// NullReferenceException.
			tmpDerivationOperation=tmpDoc.DerivationOperation;
			
			// The flags are written in the same order that GetDerivationInheritances reads them,
			// so the two methods round-trip.
			tmpDerivationOperation.InheritsName=inName;
			
			tmpDerivationOperation.InheritsDescription=inDescription;
			
			tmpDerivationOperation.InheritsCode=inCode;
			
			tmpDerivationOperation.InheritsPartNumber=inPartNumber;
			
			tmpDerivationOperation.InheritsComplementaryPartNumber=inComplementaryPartNumber;
			
			tmpDerivationOperation.InheritsManufacturer=inManufacturer;
			
			tmpDerivationOperation.InheritsManufacturerPartNumber=inManufacturerPartNumber;
			
			tmpDerivationOperation.InheritsComment=inComment;
			
			// The identifiers are resolved to parameter entities in a kernel list first, because
			// the operation takes entities, not identifiers.
			ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.DB.Parameters.ParameterEntity> tmpInheritedOtherSystemParameters;
			tmpInheritedOtherSystemParameters=new ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.DB.Parameters.ParameterEntity>();
			
			// foreach over a null list throws NullReferenceException, and each identifier's
			// element must be a ParameterEntity or the cast throws InvalidCastException.
			foreach (ElementId tmpParamId in inOtherSystemParameters)
			{
				tmpInheritedOtherSystemParameters.Add((ZalsaNia.Kernel.DB.Parameters.ParameterEntity)(ElementsHost.FindElement(tmpParamId)));
			}
			
			// The list is handed over in one call after every identifier has resolved, so a bad
			// identifier throws before the operation's parameter list is touched.
			tmpDerivationOperation.SetInheritedOtherSystemParameters(tmpInheritedOtherSystemParameters);
			
			// inNonSystemParameters is stored in InheritsParameters, mirroring the getter.
			tmpDerivationOperation.InheritsParameters=inNonSystemParameters;
			
			tmpDerivationOperation.InheritsPoints=inPoints;
			
			tmpDerivationOperation.InheritsAxes=inAxes;
			
			tmpDerivationOperation.InheritsPlanes=inPlanes;
			
			tmpDerivationOperation.InheritsFrames=inFrames;
			
			tmpDerivationOperation.InheritsSketches=inSketches;
			
			tmpDerivationOperation.InheritsShapes=inShapes;
			
			tmpDerivationOperation.InheritsPublishings=inPublishings;
			
			tmpDerivationOperation.InheritsFunctions=inFunctions;
			
			tmpDerivationOperation.InheritsSymmetries=inSymmetries;
			
			tmpDerivationOperation.InheritsUnsectionabilities=inUnsectionabilities;
			
			tmpDerivationOperation.InheritsRepresentations=inRepresentations;
			
			tmpDerivationOperation.InheritsSets=inSets;
			
			tmpDerivationOperation.InheritsCameras=inCameras;
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public DocumentId CreateDerivedDocument(PdmObjectId inOwnerId, DocumentId inDocumentId, bool inUseDefaultTemplate)
		{
			// Same flow as CreateMirrorDocument without the symmetrical-document refusal: journal,
			// CheckNotModifying, resolve the base and owner, then create inside a PDM sequence.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "CreateDerivedDocument");
				Journaling.WriteArgument("inOwnerId", inOwnerId);
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inUseDefaultTemplate", inUseDefaultTemplate);
			}
			
			ApplicationHost.CheckNotModifying();
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpBaseDoc;
			// The direct cast throws InvalidCastException when the base document is not a
			// DesignDocument.
			tmpBaseDoc=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			Kernel.TX.Pdm.INodeObject tmpOwnerEntity;
			// The vault object must be an INodeObject, or this direct cast throws.
			tmpOwnerEntity=(INodeObject)(PdmClientStore.CurrentPdmClient.SearchObjectInVault(inOwnerId.Id));
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpOutDoc;
			// The using block disposes the sequence on every exit; Terminate runs only after a
			// derived document has been made.
			using (IPdmSequence tmpCreateDerivedDocumentSequence = PdmClientStore.CurrentPdmClient.MakePdmSequence("ZalsaNiaDesignHost.Tools.CreateDerivedDocument()"))
			{
				// The part check runs before the assembly check, and any other document kind
				// throws inside the sequence.
				if ((tmpBaseDoc is PartDocument))
				{
					tmpOutDoc=(tmpBaseDoc as PartDocument).MakeDerivedPart(tmpOwnerEntity, inUseDefaultTemplate);
				}
				else
				{
					if ((tmpBaseDoc is AssemblyDocument))
					{
						tmpOutDoc=(tmpBaseDoc as AssemblyDocument).MakeDerivedAssembly(tmpOwnerEntity, inUseDefaultTemplate);
					}
					else
					{
						throw new System.Exception("Document must be a part or an assembly.");
					}
				}
				
				// Terminate is the last step inside the sequence.
				tmpCreateDerivedDocumentSequence.Terminate();
			}
			
			DocumentId tmpOutDerivedDocumentId;
			// The identifier is made after the sequence has been disposed and is journaled as the
			// return value.
			tmpOutDerivedDocumentId=DocumentsHost.MakeDocumentId(tmpOutDoc);
			
			if (Journaling.IsOn)
			{
				Journaling.WriteArgument(null, tmpOutDerivedDocumentId);
			}
			
			return tmpOutDerivedDocumentId;
		}
		
		//==================================================================
		public void GetStockManagement(DocumentId inDocumentId, out StockManagementType outType, out DocumentId outStockDocumentId, out ElementId outStockOccurrenceId, out SmartText outStockName, out SmartText outStockDescription, out SmartText outStockPartNumber, out SmartText outStockMajorRevision)
		{
			// Every out value except outType gets a default first, so each early return below
			// leaves them defined and only the matching branch overwrites one.
			outStockDocumentId=DocumentId.Empty;
			
			outStockOccurrenceId=ElementId.Empty;
			
			outStockName=null;
			
			outStockDescription=null;
			
			outStockPartNumber=null;
			
			outStockMajorRevision=null;
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			StockManagementOperation tmpManagerOperation;
			// No management operation means stock management is off, reported as None.
			tmpManagerOperation=StockManagementOperation.GetManagement(tmpDocument);
			
			if ((tmpManagerOperation==null))
			{
				outType=StockManagementType.None;
				return ;
			}
			// The branches form a precedence order: derivation, then occurrence, then document,
			// then manual. An operation whose DerivationOperation is set reports Derivation or
			// LikeBase even if a definition document is also set.
			if ((tmpManagerOperation.DerivationOperation!=null))
			{
				// IsStockLikeBase is the only thing that separates LikeBase from Derivation; both
				// leave every other out value at its default.
				if (tmpManagerOperation.IsStockLikeBase)
				{
					outType=StockManagementType.LikeBase;
					return ;
				}
				else
				{
					outType=StockManagementType.Derivation;
					return ;
				}
				
			}
			if ((tmpManagerOperation.DefinitionOccurrence!=null))
			{
				outType=StockManagementType.OccurrenceDefinition;
				
				// Only the occurrence identifier is filled; outStockDocumentId stays
				// DocumentId.Empty.
				outStockOccurrenceId=ElementsHost.MakeElementId(tmpManagerOperation.DefinitionOccurrence);
				return ;
			}
			if ((tmpManagerOperation.DefinitionDocument!=null))
			{
				outType=StockManagementType.DocumentDefinition;
				
				// Only the document identifier is filled; outStockOccurrenceId stays
				// ElementId.Empty.
				outStockDocumentId=DocumentsHost.MakeDocumentId(tmpManagerOperation.DefinitionDocument);
				return ;
			}
			// Anything not matched above is manual, and only this path fills the four text values,
			// each converted from the database text form.
			outType=StockManagementType.ManualDefinition;
			
			outStockName=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualName);
			
			outStockDescription=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualDescription);
			
			outStockPartNumber=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualPartNumber);
			
			outStockMajorRevision=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualMajorRevision);
		}
		
		//==================================================================
		public void GetStockManagement2(DocumentId inDocumentId, out StockManagementType outType, out DocumentId outStockDocumentId, out ElementId outStockOccurrenceId, out SmartText outStockName, out SmartText outStockDescription, out SmartText outStockPartNumber, out SmartText outStockMajorRevision, out SmartText outStockDimensions)
		{
			// Same as GetStockManagement but with a fifth text, the stock dimensions, which is
			// defaulted to null like the others.
			outStockDocumentId=DocumentId.Empty;
			
			outStockOccurrenceId=ElementId.Empty;
			
			outStockName=null;
			
			outStockDescription=null;
			
			outStockPartNumber=null;
			
			outStockMajorRevision=null;
			
			outStockDimensions=null;
			
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			StockManagementOperation tmpManagerOperation;
			tmpManagerOperation=StockManagementOperation.GetManagement(tmpDocument);
			
			// The precedence order of the branches below is the same as in GetStockManagement.
			if ((tmpManagerOperation==null))
			{
				outType=StockManagementType.None;
				return ;
			}
			if ((tmpManagerOperation.DerivationOperation!=null))
			{
				if (tmpManagerOperation.IsStockLikeBase)
				{
					outType=StockManagementType.LikeBase;
					return ;
				}
				else
				{
					outType=StockManagementType.Derivation;
					return ;
				}
				
			}
			if ((tmpManagerOperation.DefinitionOccurrence!=null))
			{
				outType=StockManagementType.OccurrenceDefinition;
				
				outStockOccurrenceId=ElementsHost.MakeElementId(tmpManagerOperation.DefinitionOccurrence);
				return ;
			}
			if ((tmpManagerOperation.DefinitionDocument!=null))
			{
				outType=StockManagementType.DocumentDefinition;
				
				outStockDocumentId=DocumentsHost.MakeDocumentId(tmpManagerOperation.DefinitionDocument);
				return ;
			}
			outType=StockManagementType.ManualDefinition;
			
			outStockName=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualName);
			
			outStockDescription=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualDescription);
			
			outStockPartNumber=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualPartNumber);
			
			outStockMajorRevision=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualMajorRevision);
			
			// Dimensions are filled only on the manual path, after the four texts that
			// GetStockManagement also returns.
			outStockDimensions=SmartTextConverter.ToAutomating(tmpManagerOperation.ManualDimensions);
		}
		
		//==================================================================
		public void GetStockParameters(DocumentId inDocumentId, out ElementId outStockName, out ElementId outStockDescription, out ElementId outStockPartNumber, out ElementId outStockMajorRevision)
		{
			// Returns identifiers for the stock parameter entities that
			// StockParametersFolderEntity finds in the document, whatever the current management
			// type.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			// Each getter is passed the document and its entity is turned into an ElementId; the
			// four calls are independent of one another.
			outStockName=ElementsHost.MakeElementId(StockParametersFolderEntity.GetNameParameterEntity(tmpDocument));
			
			outStockDescription=ElementsHost.MakeElementId(StockParametersFolderEntity.GetDescriptionParameterEntity(tmpDocument));
			
			outStockPartNumber=ElementsHost.MakeElementId(StockParametersFolderEntity.GetPartNumberParameterEntity(tmpDocument));
			
			outStockMajorRevision=ElementsHost.MakeElementId(StockParametersFolderEntity.GetMajorRevisionParameterEntity(tmpDocument));
		}
		
		//==================================================================
		public void GetStockParameters2(DocumentId inDocumentId, out ElementId outStockName, out ElementId outStockDescription, out ElementId outStockPartNumber, out ElementId outStockMajorRevision, out ElementId outStockDimensions)
		{
			// Same as GetStockParameters with a fifth identifier for the dimensions parameter.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			outStockName=ElementsHost.MakeElementId(StockParametersFolderEntity.GetNameParameterEntity(tmpDocument));
			
			outStockDescription=ElementsHost.MakeElementId(StockParametersFolderEntity.GetDescriptionParameterEntity(tmpDocument));
			
			outStockPartNumber=ElementsHost.MakeElementId(StockParametersFolderEntity.GetPartNumberParameterEntity(tmpDocument));
			
			outStockMajorRevision=ElementsHost.MakeElementId(StockParametersFolderEntity.GetMajorRevisionParameterEntity(tmpDocument));
			
			// The dimensions parameter is fetched last, after the same four parameters as in
			// GetStockParameters.
			outStockDimensions=ElementsHost.MakeElementId(StockParametersFolderEntity.GetDimensionsParameterEntity(tmpDocument));
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public void SetStockManagement(DocumentId inDocumentId, StockManagementType inType, DocumentId inStockDocumentId, ElementId inStockOccurrenceId, SmartText inStockName, SmartText inStockDescription, SmartText inStockPartNumber, SmartText inStockMajorRevision)
		{
			// inType is journaled together with its enum type; the other arguments use the plain
			// overload.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "SetStockManagement");
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inType", typeof(StockManagementType), inType);
				Journaling.WriteArgument("inStockDocumentId", inStockDocumentId);
				Journaling.WriteArgument("inStockOccurrenceId", inStockOccurrenceId);
				Journaling.WriteArgument("inStockName", inStockName);
				Journaling.WriteArgument("inStockDescription", inStockDescription);
				Journaling.WriteArgument("inStockPartNumber", inStockPartNumber);
				Journaling.WriteArgument("inStockMajorRevision", inStockMajorRevision);
			}
			
			// No ApplicationHost guard is called anywhere in this method, unlike the symmetry and
			// inheritance setters.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Stocks.StockManagementOperation tmpManagerOperation;
			// The existing operation is fetched without creating one, so switching to None on an
			// unmanaged document creates nothing.
			tmpManagerOperation=StockManagementOperation.GetManagement(tmpDocument);
			
			// None removes both the management operation and the stock parameters folder; with no
			// operation present nothing is deleted, so a second None does nothing.
			if ((inType==StockManagementType.None))
			{
				if ((tmpManagerOperation!=null))
				{
					Kernel.DB.Elements.Element.Delete(tmpManagerOperation);
					
					Kernel.DB.Elements.Element.Delete(StockParametersFolderEntity.GetFolder(tmpDocument));
				}
				return ;
			}
			// Every other type reuses the existing operation or creates one before its fields are
			// set.
			tmpManagerOperation=StockManagementOperation.GetOrCreateManagement(tmpDocument);
			if ((inType==StockManagementType.Derivation))
			{
				// Derivation links the operation to the document's own DerivationOperation, which
				// is null when the document is not derived.
				tmpManagerOperation.DerivationOperation=tmpDocument.DerivationOperation;
				tmpManagerOperation.IsStockLikeBase=false;
				return ;
			}
			else
			{
				if ((inType==StockManagementType.LikeBase))
				{
					// LikeBase sets the same derivation link as Derivation; only IsStockLikeBase
					// differs, and the getter reads it back.
					tmpManagerOperation.DerivationOperation=tmpDocument.DerivationOperation;
					tmpManagerOperation.IsStockLikeBase=true;
					return ;
				}
				else
				{
					if ((inType==StockManagementType.OccurrenceDefinition))
					{
						// The derivation link is cleared first, because the getter tests it before
						// the occurrence and would otherwise report a derivation type.
						tmpManagerOperation.DerivationOperation=null;
						
						// The occurrence element is cast directly to NodeEntity, which throws
						// InvalidCastException for any other element type.
						tmpManagerOperation.DefinitionOccurrence=(Cad.Design.DB.NodeEntity)(ElementsHost.FindElement(inStockOccurrenceId));
						return ;
					}
					else
					{
						if ((inType==StockManagementType.DocumentDefinition))
						{
							// The derivation link is cleared here too, so that the getter can
							// reach the definition document.
							tmpManagerOperation.DerivationOperation=null;
							
							// The stock document must resolve to a DesignDocument, or the direct
							// cast throws.
							tmpManagerOperation.DefinitionDocument=(DesignDocument)(DocumentsHost.FindDocument(inStockDocumentId));
							return ;
						}
						else
						{
							// The last branch handles ManualDefinition and every other value not
							// matched above, clearing the derivation link and the definition
							// document before storing texts.
							tmpManagerOperation.DerivationOperation=null;
							
							tmpManagerOperation.DefinitionDocument=null;
							
							// Each text is converted with the document passed as context, so the
							// stored texts belong to this document.
							tmpManagerOperation.ManualName=SmartTextConverter.FromAutomating(inStockName, tmpDocument);
							
							tmpManagerOperation.ManualDescription=SmartTextConverter.FromAutomating(inStockDescription, tmpDocument);
							
							tmpManagerOperation.ManualPartNumber=SmartTextConverter.FromAutomating(inStockPartNumber, tmpDocument);
							
							tmpManagerOperation.ManualMajorRevision=SmartTextConverter.FromAutomating(inStockMajorRevision, tmpDocument);
						}
						
					}
					
				}
				
			}
		}
		
		//==================================================================
		[SuppressMessage("Microsoft.Design", "CA1062", Justification = "Generated code.")]
		public void SetStockManagement2(DocumentId inDocumentId, StockManagementType inType, DocumentId inStockDocumentId, ElementId inStockOccurrenceId, SmartText inStockName, SmartText inStockDescription, SmartText inStockPartNumber, SmartText inStockMajorRevision, SmartText inStockDimensions)
		{
			// Same as SetStockManagement plus the dimensions text; the journal records the call
			// under its own name, SetStockManagement2.
			if (Journaling.IsOn)
			{
				Journaling.WriteCall("ZalsaNiaDesignHost", "Tools", "SetStockManagement2");
				Journaling.WriteArgument("inDocumentId", inDocumentId);
				Journaling.WriteArgument("inType", typeof(StockManagementType), inType);
				Journaling.WriteArgument("inStockDocumentId", inStockDocumentId);
				Journaling.WriteArgument("inStockOccurrenceId", inStockOccurrenceId);
				Journaling.WriteArgument("inStockName", inStockName);
				Journaling.WriteArgument("inStockDescription", inStockDescription);
				Journaling.WriteArgument("inStockPartNumber", inStockPartNumber);
				Journaling.WriteArgument("inStockMajorRevision", inStockMajorRevision);
				Journaling.WriteArgument("inStockDimensions", inStockDimensions);
			}
			
			// Like SetStockManagement, this method calls no ApplicationHost guard.
			ZalsaNia.Cad.Design.DB.Documents.DesignDocument tmpDocument;
			tmpDocument=(DesignDocument)(DocumentsHost.FindDocument(inDocumentId));
			
			ZalsaNia.Cad.Design.DB.Stocks.StockManagementOperation tmpManagerOperation;
			tmpManagerOperation=StockManagementOperation.GetManagement(tmpDocument);
			
			// None deletes the operation and the stock parameters folder only if an operation
			// exists.
			if ((inType==StockManagementType.None))
			{
				if ((tmpManagerOperation!=null))
				{
					Kernel.DB.Elements.Element.Delete(tmpManagerOperation);
					
					Kernel.DB.Elements.Element.Delete(StockParametersFolderEntity.GetFolder(tmpDocument));
				}
				return ;
			}
			// Every type other than None reuses or creates the operation before setting its
			// fields.
			tmpManagerOperation=StockManagementOperation.GetOrCreateManagement(tmpDocument);
			if ((inType==StockManagementType.Derivation))
			{
				// Derivation and LikeBase differ only in IsStockLikeBase, as in
				// SetStockManagement.
				tmpManagerOperation.DerivationOperation=tmpDocument.DerivationOperation;
				tmpManagerOperation.IsStockLikeBase=false;
				return ;
			}
			else
			{
				if ((inType==StockManagementType.LikeBase))
				{
					tmpManagerOperation.DerivationOperation=tmpDocument.DerivationOperation;
					tmpManagerOperation.IsStockLikeBase=true;
					return ;
				}
				else
				{
					if ((inType==StockManagementType.OccurrenceDefinition))
					{
						// The derivation link is cleared first so that GetStockManagement2 can
						// report the occurrence.
						tmpManagerOperation.DerivationOperation=null;
						
						tmpManagerOperation.DefinitionOccurrence=(Cad.Design.DB.NodeEntity)(ElementsHost.FindElement(inStockOccurrenceId));
						return ;
					}
					else
					{
						if ((inType==StockManagementType.DocumentDefinition))
						{
							// The derivation link is cleared so the definition document becomes
							// visible to the getter.
							tmpManagerOperation.DerivationOperation=null;
							
							tmpManagerOperation.DefinitionDocument=(DesignDocument)(DocumentsHost.FindDocument(inStockDocumentId));
							return ;
						}
						else
						{
							// The manual branch also catches every value not matched above, and it
							// clears the derivation link and the definition document.
							tmpManagerOperation.DerivationOperation=null;
							
							tmpManagerOperation.DefinitionDocument=null;
							
							tmpManagerOperation.ManualName=SmartTextConverter.FromAutomating(inStockName, tmpDocument);
							
							tmpManagerOperation.ManualDescription=SmartTextConverter.FromAutomating(inStockDescription, tmpDocument);
							
							tmpManagerOperation.ManualPartNumber=SmartTextConverter.FromAutomating(inStockPartNumber, tmpDocument);
							
							tmpManagerOperation.ManualMajorRevision=SmartTextConverter.FromAutomating(inStockMajorRevision, tmpDocument);
							
							// Dimensions are converted with the document as context and stored
							// last, after the four texts that SetStockManagement also writes.
							tmpManagerOperation.ManualDimensions=SmartTextConverter.FromAutomating(inStockDimensions, tmpDocument);
						}
						
					}
					
				}
				
			}
		}
	}
}
