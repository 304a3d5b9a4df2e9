/*
 * Exposes assembly operations to the automation layer by turning automation ids into kernel
 * documents and elements, running the design-database operation, and turning the results back into
 * ids. Most methods that change the model follow one order: an optional license check for the
 * Design module, journaling of the call and its arguments when IsOn is true, CheckModifying,
 * lookup through FindDocument or FindElement, the change itself, then journaling of the returned
 * id. Inclusion creation and redirection share the two private driver converters, which map
 * parallel name and value lists to and from an instance driver list. The BOM readers build a row
 * tree by recursing through BOM groups. AskOccurrence blocks while a dialog runs and keeps pumping
 * UI events until it closes.
 */
using System;
using System.Collections.Generic;

using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Collisions;
using ZalsaNia.Cad.Design.DB.Configurations;
using ZalsaNia.Cad.Design.DB.Constraints;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Functions;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Cad.Design.DB.Replacement;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Cad.Design.DB.Representations;

using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Families;
using ZalsaNia.Kernel.DB.Families.Documents;
using ZalsaNia.Kernel.DB.Families.Drivers;
using ZalsaNia.Kernel.DB.Families.Parameters;
using ZalsaNia.Kernel.DB.Functions;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Properties;
using ZalsaNia.Kernel.DB.SmartObjects;

using ZalsaNia.Kernel.TX.Documents;
using ZalsaNia.Kernel.TX.Pdm;

using static ZalsaNia.Kernel.Automating.Host.ApplicationHost;
using static ZalsaNia.Kernel.Automating.Host.DocumentsHost;
using static ZalsaNia.Kernel.Automating.Host.ElementsHost;
using static ZalsaNia.Kernel.Automating.Host.Journaling;

using static ZalsaNia.Kernel.SX.Protection.LicenseManager;

using static ZalsaNia.Kernel.Automating.Host.SmartFrame3DConverter;
using static ZalsaNia.Kernel.Automating.Host.SmartRealConverter;

using static ZalsaNia.Kernel.Automating.Host.SmartObjectConverter;
using ZalsaNia.Kernel.SX.Collections;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

namespace ZalsaNia.Cad.Design.Automating.Host
{
	/// <summary>
	/// Implementation of <see cref="IAssemblies"/>.
	/// </summary>
	[ZalsaNia.Kernel.Automating.Host.Exceptions.ExceptionMappingBehavior]
	internal class HostAssemblies : IAssemblies
	{
		#region Private methods

		/// <summary>
		/// Builds the kernel driver list for a family instance. It starts from the family's default
		/// values for this assembly and overwrites only the drivers named in inDriverNames, so a
		/// family with drivers L, W and H given names [L, W] and values [a, b] keeps H at its
		/// default. It returns null when either list is null, when there are no names, or when the
		/// counts differ, and callers pass that null on to MakeInstanceMaker. An unknown name
		/// throws, and so does any driver that is not a BasisInstanceDriverValue.
		/// </summary>
		private static InstanceDriverValueList ConvertDriversFromAutomating(AssemblyDocument inAssemblyDoc, FamilyDocument inFamilyDocument, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues)
		{
			// Verifications
			if (inDriverNames == null || inDriverValues == null)
			{
				return null;
			}

			if (inDriverNames.Count == 0)
			{
				return null;
			}

			if (inDriverNames.Count != inDriverValues.Count)
			{
				return null;
			}

			// Defaults come first so that every driver the caller leaves out still has a value in
			// the returned list.
			InstanceDriverValueList kernelValues = inFamilyDocument.MakeDefaultDriverValues(inAssemblyDoc);
			for (int i = 0; i < inDriverNames.Count; i++)
			{
				string driverName = inDriverNames[i];
				ZalsaNia.Kernel.Automating.SmartObject driverValueAutomating = inDriverValues[i];

				// Names are matched one at a time. If a name appears twice, both entries write to
				// whatever Search returns for it, so the later value is the one that remains.
				InstanceDriverValue driverInstance = kernelValues.Search(driverName);
				if (driverInstance == null)
				{
					throw new Exception("Invalid driver name.");
				}

				BasisInstanceDriverValue basicDriverInstance = driverInstance as BasisInstanceDriverValue;
				if (basicDriverInstance != null)
				{
					// The automation value is converted in the context of the assembly document
					// before it replaces the default.
					ZalsaNia.Kernel.DB.SmartObjects.SmartObject driverValueKernel = SmartObjectConverter.FromAutomating(driverValueAutomating, inAssemblyDoc);
					basicDriverInstance.DriverValue = driverValueKernel;
				}
				else
				{
					throw new NotSupportedException();
				}
			}
			return kernelValues;
		}

		/// <summary>
		/// Does the reverse of ConvertDriversFromAutomating for reading. Both outputs are null, not
		/// empty lists, when the input is null or empty. Otherwise the names and values are filled
		/// in the list's enumeration order, so outDriverNames[i] belongs to outDriverValues[i]. Any
		/// driver that is not a BasisInstanceDriverValue throws NotSupportedException.
		/// </summary>
		private static void ConvertDriversToAutomating(InstanceDriverValueList inInstanceDrivers, out List<string> outDriverNames, out List<ZalsaNia.Kernel.Automating.SmartObject> outDriverValues)
		{
			if (inInstanceDrivers == null || inInstanceDrivers.IsEmpty)
			{
				outDriverNames = null;
				outDriverValues = null;
				return;
			}

			outDriverNames = new List<string>();
			outDriverValues = new List<ZalsaNia.Kernel.Automating.SmartObject>();

			foreach (InstanceDriverValue driverInstance in inInstanceDrivers)
			{
				BasisInstanceDriverValue basicDriverInstance = driverInstance as BasisInstanceDriverValue;
				if (basicDriverInstance != null)
				{
					outDriverNames.Add(basicDriverInstance.DriverName);
					outDriverValues.Add(SmartObjectConverter.ToAutomating(basicDriverInstance.DriverValue));
				}
				else
				{
					throw new NotSupportedException();
				}
			}
		}

		#endregion

		#region IAssemblies Members

		/// <summary>
		/// Compares the exact runtime type, so only a document whose type is AssemblyDocument
		/// itself counts. A subclass instance would give false.
		/// </summary>
		public bool IsAssembly(DocumentId inDocumentId)
		{
			return FindDocument(inDocumentId).GetType() == typeof(AssemblyDocument);
		}

		/// <summary>
		/// Returns a flat header list plus a tree of rows for a BOM document. If the id does not
		/// resolve to a BomDocument, the result has null headers and null rows rather than empty
		/// lists. Headers follow the order of the column definitions, and each row holds one
		/// display string per column in that same order.
		/// </summary>
		[Obsolete("Since v7.12, access to BOM is done using IBoms interface.")]
		public BomRoot GetBom(DocumentId inDocumentId)
		{
			BomDocument bomDoc = FindDocument(inDocumentId) as BomDocument;

			if (bomDoc == null)
			{
				return new BomRoot(null, null);
			}

			List<string> columnHeaders = new List<string>();
			for (int i = 0; i < bomDoc.BomDefinitionEntity.ColumnDefinitions.Count; i++)
			{
				columnHeaders.Add(bomDoc.BomDefinitionEntity.ColumnDefinitions[i].ColumnTitleToDisplay);
			}

			List<BomRow> rows = new List<BomRow>();
			// The recursive helper takes a list of group ids, so the single root group is wrapped
			// in a one-element list. The top-level result therefore holds exactly one row, and
			// every other group hangs beneath it.
			IntList rootGroupId = new IntList();
			rootGroupId.Add(bomDoc.BomEntity.RootGroupId);

			BomColumnDescriptorList definitions = bomDoc.BomDefinitionEntity.ColumnDefinitions;
			// The starting depth is 0 and the parent row is null, so the root row has no parent.
			AddRowsWithOffset(bomDoc,
							  bomDoc.BomEntity,
							  definitions,
							  rootGroupId,
							  0,
							  rows,
							  null);
 
			
			return new BomRoot(columnHeaders, rows);
		}        

		/// <summary>
		/// Connects a BOM document to the detailed representation of an assembly. It returns
		/// without doing anything when either id resolves to the wrong document type or when no
		/// current PDM client exists. An existing BomCreation in the BOM document is reused;
		/// otherwise a new one is made that cannot be renamed or deleted.
		/// </summary>
		[Obsolete("Since v7.12, access to BOM is done using IBoms interface.")]
		public void LinkBom(DocumentId inDocumentId, DocumentId inBomDocumentId, bool inGroupItemsByProperties)
		{
			AssemblyDocument assemblyDoc = FindDocument(inDocumentId) as AssemblyDocument;
			BomDocument bomDoc = FindDocument(inBomDocumentId) as BomDocument;

			if (assemblyDoc == null || bomDoc == null || PdmClientStore.CurrentPdmClient == null)
			{
				return;
			}

			// Get or create the BomCreation operation
			BomCreation bomCreation = null;

			// Each cast overwrites bomCreation, so the loop stops at the first BomCreation. When
			// none is found, the last failed cast leaves bomCreation null, and the check below
			// then creates one.
			foreach (Operation operation in bomDoc.LocalOperations)
			{
				bomCreation = operation as BomCreation;

				if (bomCreation != null)
				{
					break;
				}
			}

			if (bomCreation == null)
			{
				bomCreation = new BomCreation(bomDoc, 0) { IsRenamable = false, IsDeletable = false };
			}
      
			// Set the source representation
			RepresentationEntity representationEntity = assemblyDoc.DetailedRepresentationEntity;

			// The source representation is assigned even when it is null. The activation check
			// only runs when there is a representation to check.
			bomCreation.SourceRepresentation = representationEntity;

			if (representationEntity != null)
			{
				bomCreation.SourceRepresentation.CheckIsContentsActivated();
			}

			// Create the BomEntity
			bomDoc.BomDefinitionEntity.GroupsItemsByProperties = inGroupItemsByProperties;

			// The entity is built on the creation's definition entity. It is attached to the BOM
			// root and set as the creation's child only on the first link, and the child must be
			// set before Create is called below.
			BomEntity bomEntity = new BomEntity(bomDoc, 0, bomCreation.BomDefinitionEntity);

			if (!bomCreation.IsCreated)
			{
				bomEntity.Name = "$ZalsaNia.Cad.Design.DB.Bom.Documents.ElementName.Bom";

				bomDoc.RootEntity.AddEntity(bomEntity);
				bomCreation.ChildEntity = bomEntity;
			}

			// Create the BomCreation
			if (!bomCreation.IsCreated)
			{
				bomCreation.Create();
			}
			else
			{
				bomCreation.BomDefinitionEntity.NotifyModifying(true);
			}
		}
		
		/// <summary>
		/// Walks BOM groups depth first. For each group id it appends one row to ioBomRows, filling
		/// each column with the group's display string in the document's current culture, then
		/// recurses into that group's child groups with the row's own children list and the row as
		/// parent. An empty id list ends the recursion. For example, root R with children A and B,
		/// where A has child C, gives [R{A{C}, B}].
		/// </summary>
		[Obsolete("Since v7.12, access to BOM is done using IBoms interface.")]
		private void AddRowsWithOffset(BomDocument inBomDocument,
									   BomEntity inBomEntity,
									   BomColumnDescriptorList inColumnDefinitions,
									   IntList inBomGroupIds,
									   int ioOffset,
									   List<BomRow> ioBomRows, BomRow inCurrentRow)
		{
			// Leaf groups end the recursion here.
			if (inBomGroupIds.Count == 0)
			{
				return;
			}

			foreach (var groupId in inBomGroupIds)
			{
				List<string> columnValues = new List<string>();
				for (int i = 0; i < inColumnDefinitions.Count; i++)
				{
					BomColumnDescriptor columnDefinition = inColumnDefinitions[i];

					columnValues.Add(inBomEntity.GetGroupStringToDisplay(groupId,
																		 columnDefinition,
																		 inBomDocument.CurrentCulture));
				}
				
				List<BomRow> children = new List<BomRow>();

				// add one more step into branch
				ioOffset++;				
				IntList childGroupIds = inBomEntity.GetGroupChildGroupIds(groupId);
				// The row is created with its still-empty children list before the recursion, and
				// the recursive call fills that same list. The parent row therefore sees its
				// children once the call returns.
				BomRow row = new BomRow(columnValues, children, inCurrentRow);
				ioBomRows.Add(row);
				AddRowsWithOffset(inBomDocument, inBomEntity, inColumnDefinitions, childGroupIds, ioOffset, children, row);

				ioOffset--;
			}
		}

		/// <summary>
		/// Creates an empty constrained positioning in an assembly and returns its id. The explicit
		/// cast throws InvalidCastException if the document found is not an AssemblyDocument.
		/// Constraints are added to it later through the CreateFrameOnFrameConstraint methods.
		/// </summary>
		public ElementId CreatePositioning(DocumentId inDocumentId)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "CreatePositioning");
				WriteArgument("inDocumentId", inDocumentId);
			}

			CheckModifying();

			// Create the operation
			ConstrainedPositioningOperation positioning = new ConstrainedPositioningOperation((AssemblyDocument)FindDocument(inDocumentId), 0);
			positioning.Create();

			// Return the result
			ElementId outPositioningId = MakeElementId(positioning);

			if (IsOn)
			{
				WriteArgument(null, outPositioningId);
			}

			return outPositioningId;
		}

		/// <summary>
		/// Both inclusion getters cast explicitly, so an id that resolves to another element type
		/// throws InvalidCastException instead of returning an empty id.
		/// </summary>
		public DocumentId GetInclusionDefinitionDocument(ElementId inElementId)
		{
			InclusionOperation inclusion = (InclusionOperation)FindElement(inElementId);

			return MakeDocumentId(inclusion.DefinitionDocument);
		}

		public ElementId GetInclusionChildOccurrence(ElementId inElementId)
		{
			InclusionOperation inclusion = (InclusionOperation)FindElement(inElementId);

			return MakeElementId(inclusion.Occurrence);
		}

		/// <summary>
		/// Includes a document as an occurrence in an assembly and positions it. An empty
		/// positioning id creates a new positioning; any other id must name a
		/// ConstrainedPositioningOperation. A FamilyDocument definition is first turned into an
		/// instance document through an instance maker built from inCode and the driver lists,
		/// while any other definition must already be a DesignDocument. Each failed lookup or
		/// creation returns ElementId.Empty, and the result is journaled only on success.
		/// </summary>
		public ElementId CreateInclusion(DocumentId inDocumentId, ElementId inPositioningId, string inOccurrenceName, DocumentId inDefinitionId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues, bool inAutomaticallyFillsRepresentations, ElementId inConfigurationId, ElementId inRigidGroupId, bool inIsRigid, bool inInheritsRigidGroups, bool inInheritsJoints, bool inInheritsForces, Transform3D inTransform, bool inIsFixed)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "CreateInclusion");
				WriteArgument("inDocumentId", inDocumentId);
				WriteArgument("inPositioningId", inPositioningId);
				WriteArgument("inOccurrenceName", inOccurrenceName);
				WriteArgument("inDefinitionId", inDefinitionId);
				WriteArgument("inCode", inCode);
				WriteArgument("inDriverNames", inDriverNames);
				WriteArgument("inDriverValues", inDriverValues);
				WriteArgument("inAutomaticallyFillsRepresentations", inAutomaticallyFillsRepresentations);
				WriteArgument("inConfigurationId", inConfigurationId);
				WriteArgument("inRigidGroupId", inRigidGroupId);
				WriteArgument("inIsRigid", inIsRigid);
				WriteArgument("inInheritsRigidGroups", inInheritsRigidGroups);
				WriteArgument("inInheritsJoints", inInheritsJoints);
				WriteArgument("inInheritsForces", inInheritsForces);
				WriteArgument("inTransform", inTransform);
				WriteArgument("inIsFixed", inIsFixed);
			}

			CheckModifying();

			AssemblyDocument assemblyDoc = (AssemblyDocument)FindDocument(inDocumentId);

			// Positioning
			ConstrainedPositioningOperation positioning;

			// This is the only path where the method creates its own positioning; a non-empty id
			// is only looked up.
			if (inPositioningId.IsEmpty)
			{
				positioning = new ConstrainedPositioningOperation(assemblyDoc, 0);
				positioning.Create();
			}
			else
			{
				// The as-cast turns a wrong element type into null, which the next check turns
				// into ElementId.Empty.
				positioning = FindElement(inPositioningId) as ConstrainedPositioningOperation;
			}

			if (positioning == null)
			{
				// Give up if the positioning is not compatible
				return ElementId.Empty;
			}

			// Find definition document (create a FamilyDocument instance if needed)
			Document definition = FindDocument(inDefinitionId);

			if (definition == null)
			{
				return ElementId.Empty;
			}

			InstanceMaker instanceMaker = null;
			DesignDocument projectDocument = null;

			FamilyDocument familyDefinition = definition as FamilyDocument;

			if (familyDefinition != null)
			{
				// Make driver smart family
				SmartFamily driverSmartFamily = new DependenceBasicSmartFamily(null, familyDefinition);

				// Make optional instance code
				SmartCode instanceCode = null;

				// A null code means no instance code; an empty string still produces a
				// BasicSmartCode.
				if (inCode != null)
				{
					instanceCode = new BasicSmartCode(null, inCode);
				}

				// Make driver
				InstanceDriverValueList driverValues = ConvertDriversFromAutomating(assemblyDoc, familyDefinition, inDriverNames, inDriverValues);

				// Make instance maker
				instanceMaker = assemblyDoc.MakeInstanceMaker(driverSmartFamily, instanceCode, driverValues, false, true, out projectDocument);
			}
			else
			{
				projectDocument = FindDocument(inDefinitionId) as DesignDocument;
			}

			if (projectDocument == null)
			{
				return ElementId.Empty;
			}

			// Get the default representation
			RepresentationEntity definitionRepresentation = assemblyDoc.ChooseDefaultDefinitionRepresentation(projectDocument);

			// Configuration
			ConfigurationEntity configuration = null;

			// An empty configuration id, or one that is not a ConfigurationEntity, leaves the
			// configuration null.
			if (!inConfigurationId.IsEmpty)
			{
				configuration = FindElement(inConfigurationId) as ConfigurationEntity;
			}

			// Create the operation
			InclusionOperation occurrence = assemblyDoc.MakeMechanicalDocumentInclusion(projectDocument, instanceMaker, definitionRepresentation, inIsRigid, configuration, inOccurrenceName);

			if (occurrence == null)
			{
				// Give up if the document is not compatible
				return ElementId.Empty;
			}

			// Rigid group
			RigidGroupDefinitionEntity rigidGroup = null;

			// Likewise, the rigid group stays null unless the id names a
			// RigidGroupDefinitionEntity.
			if (!inRigidGroupId.IsEmpty)
			{
				rigidGroup = FindElement(inRigidGroupId) as RigidGroupDefinitionEntity;
			}

			// Position
			assemblyDoc.PositionInclusion(occurrence, positioning, inAutomaticallyFillsRepresentations, inIsFixed ? FixedAddingMode.AfterFixedConstraints : FixedAddingMode.None, -1, rigidGroup);

			// Special position
			occurrence.TransformInclusionPosition(inTransform, false);

			// Execute algorithm
			AssemblyEntity assemblyOccurrence = occurrence.AssemblyOccurrence;

			// Mechanism inheritance runs only when the inclusion produced an assembly occurrence
			// and the inclusion is not rigid. In all other cases the three inherit flags have no
			// effect.
			if (assemblyOccurrence != null && !inIsRigid)
			{
				assemblyDoc.InheritMechanism(assemblyOccurrence, inInheritsRigidGroups, inInheritsJoints, inInheritsForces, true);
			}

			// Return the result
			ElementId outOccurrenceId = MakeElementId(occurrence);

			if (IsOn)
			{
				WriteArgument(null, outOccurrenceId);
			}

			return outOccurrenceId;
		}

		/// <summary>
		/// Reads the code and drivers of an inclusion's instance maker without journaling or
		/// CheckModifying, because nothing is changed. The driver lists come back null when the
		/// maker has no drivers.
		/// </summary>
		public void GetInclusionCodeAndDrivers(ElementId inElementId, out string outCode, out List<string> outDriverNames, out List<ZalsaNia.Kernel.Automating.SmartObject> outDriverValues)
		{
			InclusionOperation inclusion = (InclusionOperation)FindElement(inElementId);

			outCode = inclusion.InstanceMaker.Code;
			ConvertDriversToAutomating(inclusion.InstanceMaker.DriverValues, out outDriverNames, out outDriverValues);
		}

		/// <summary>
		/// Replaces the code and drivers of an existing family inclusion. It builds a new instance
		/// maker from the inclusion's own family document and redirects the inclusion to the
		/// instance document that the maker returns. Drivers not named keep the family defaults, as
		/// set by ConvertDriversFromAutomating.
		/// </summary>
		public void SetInclusionCodeAndDrivers(ElementId inElementId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "SetInclusionCodeAndDrivers");
				WriteArgument("inElementId", inElementId);
				WriteArgument("inCode", inCode);
				WriteArgument("inDriverNames", inDriverNames);
				WriteArgument("inDriverValues", inDriverValues);
			}

			CheckModifying();

			InclusionOperation inclusion = FindElement(inElementId) as InclusionOperation;
			AssemblyDocument assemblyDoc = (AssemblyDocument)inclusion.Document;
			FamilyDocument familyDocument = inclusion.FamilyDocument;

			// Make driver smart family
			SmartFamily driverSmartFamily = new DependenceBasicSmartFamily(null, familyDocument);

			// Make optional instance code
			SmartCode instanceCode = null;

			if (inCode != null)
			{
				instanceCode = new BasicSmartCode(null, inCode);
			}

			// Make driver
			InstanceDriverValueList driverValues = ConvertDriversFromAutomating(assemblyDoc, familyDocument, inDriverNames, inDriverValues);

			// Make instance maker
			DesignDocument projectDocument = null;

			InstanceMaker instanceMaker = assemblyDoc.MakeInstanceMaker(driverSmartFamily, instanceCode, driverValues, false, true, out projectDocument);

			// Redirect the inclusion
			inclusion.Redirect(projectDocument, instanceMaker);
		}

		/// <summary>
		/// Points an inclusion at another design document. For a live inclusion, the document's
		/// synchronized stop operation is moved to the inclusion before the redirect. The stop
		/// operation is reset afterwards in every case, so the order is move, redirect, reset.
		/// </summary>
		public void RedirectInclusion(ElementId inElementId, DocumentId inDefinitionId)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "RedirectInclusion");
				WriteArgument("inElementId", inElementId);
				WriteArgument("inDefinitionId", inDefinitionId);
			}

			CheckModifying();

			InclusionOperation inclusion = (InclusionOperation)FindElement(inElementId);

			if (inclusion.IsAlive)
			{
				inclusion.Document.MoveSynchronizedStopOperation(inclusion, true);
			}

			inclusion.Redirect((DesignDocument)FindDocument(inDefinitionId));

			// The reset also runs when the inclusion was not alive and nothing was moved.
			inclusion.Document.ResetSynchronizedStopOperation();
		}

		/// <summary>
		/// Redirects an inclusion to a family document together with new code and drivers,
		/// bracketed by the same synchronized-stop move and reset as RedirectInclusion. The driver
		/// defaults come from the target family, not from the family the inclusion used before. An
		/// existing instance maker is kept and updated; a new one is made only when the inclusion
		/// has none.
		/// </summary>
		public void RedirectInclusionWithCodeAndDrivers(ElementId inElementId, DocumentId inDefinitionId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "RedirectInclusionWithCodeAndDrivers");
				WriteArgument("inElementId", inElementId);
				WriteArgument("inDefinitionId", inDefinitionId);
				WriteArgument("inCode", inCode);
				WriteArgument("inDriverNames", inDriverNames);
				WriteArgument("inDriverValues", inDriverValues);
			}

			CheckModifying();

			// The as-cast gives null when inDefinitionId does not resolve to a FamilyDocument.
			FamilyDocument familyDocument = FindDocument(inDefinitionId) as FamilyDocument;

			InclusionOperation inclusion = FindElement(inElementId) as InclusionOperation;
			AssemblyDocument assemblyDoc = (AssemblyDocument)inclusion.Document;

			if (inclusion.IsAlive)
			{
				inclusion.Document.MoveSynchronizedStopOperation(inclusion, true);
			}

			// Make driver smart family
			SmartFamily driverSmartFamily = new DependenceBasicSmartFamily(null, familyDocument);

			// Make optional instance code
			SmartCode instanceCode = null;

			if (inCode != null)
			{
				instanceCode = new BasicSmartCode(null, inCode);
			}

			// Make driver
			InstanceDriverValueList driverValues = ConvertDriversFromAutomating(assemblyDoc, familyDocument, inDriverNames, inDriverValues);

			// Make instance maker

			DesignDocument projectDocument = null;
			InstanceMaker instanceMaker = inclusion.InstanceMaker;

			if (instanceMaker == null)
			{
				instanceMaker = assemblyDoc.MakeInstanceMaker(driverSmartFamily, instanceCode, driverValues, false, true, out projectDocument);
			}
			else
			{
				// The three settings are replaced on the existing maker before it is asked for an
				// instance document, so that document reflects the new family, code and drivers.
				instanceMaker.SmartFamily = driverSmartFamily;
				instanceMaker.SmartCode = instanceCode;
				instanceMaker.DriverValues = driverValues;

				projectDocument = instanceMaker.MakePublicOrPrivateInstanceDocument(false, assemblyDoc) as DesignDocument;
			}

			// Redirect the inclusion
			inclusion.Redirect(projectDocument, instanceMaker);

			inclusion.Document.ResetSynchronizedStopOperation();
		}

		/// <summary>
		/// Moves an existing inclusion by a transform, passing true as the second argument where
		/// CreateInclusion passes false.
		/// </summary>
		public void TransformInclusion(ElementId inElementId, Transform3D inTransform)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "TransformInclusion");
				WriteArgument("inElementId", inElementId);
				WriteArgument("inTransform", inTransform);
			}

			CheckModifying();

			InclusionOperation inclusion = (InclusionOperation)FindElement(inElementId);
			inclusion.TransformInclusionPosition(inTransform, true);
		}

		/// <summary>
		/// Reports the collision settings of an assembly. When the assembly has no collisions
		/// management, it returns an empty representation id and false for all three flags instead
		/// of throwing.
		/// </summary>
		public void GetCollisionsManagement(DocumentId inDocumentId, out ElementId outRepresentationId, out bool outFindsIntersections, out bool outExcludesThreadingTapping, out bool outIsRefreshAuto)
		{
			CollisionsManagementOperation management = CollisionsManagementOperation.GetManagement((AssemblyDocument)FindDocument(inDocumentId));

			if (management == null)
			{
				outRepresentationId = ElementId.Empty;
				outFindsIntersections = false;
				outExcludesThreadingTapping = false;
				outIsRefreshAuto = false;
			}
			else
			{
				outRepresentationId = MakeElementId(management.Representation);
				outFindsIntersections = management.FindsIntersections;
				outExcludesThreadingTapping = management.ExcludesThreadingTapping;
				outIsRefreshAuto = management.IsRefreshAuto;
			}
		}

		/// <summary>
		/// Returns false both when there is no management and when the management does not check
		/// mechanisms.
		/// </summary>
		public bool IsCollisionsManagementCheckingMechanisms(DocumentId inDocumentId)
		{
			CollisionsManagementOperation management = CollisionsManagementOperation.GetManagement((AssemblyDocument)FindDocument(inDocumentId));

			if (management == null)
			{
				return false;
			}

			return management.ChecksMechanisms;
		}

		/// <summary>
		/// An empty representation id removes collision handling from the assembly by deleting both
		/// the management operation and the collisions folder if they exist. Any other id first
		/// makes sure the folder and then the management exist, and then overwrites all four
		/// settings.
		/// </summary>
		public void SetCollisionsManagement(DocumentId inDocumentId, ElementId inRepresentationId, bool inFindsIntersections, bool inExcludesThreadingTapping, bool inIsRefreshAuto)
		{
			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "SetCollisionsManagement");
				WriteArgument("inDocumentId", inDocumentId);
				WriteArgument("inRepresentationId", inRepresentationId);
				WriteArgument("inFindsIntersections", inFindsIntersections);
				WriteArgument("inExcludesThreadingTapping", inExcludesThreadingTapping);
				WriteArgument("inIsRefreshAuto", inIsRefreshAuto);
			}

			CheckModifying();

			AssemblyDocument assemblyDoc = (AssemblyDocument)FindDocument(inDocumentId);

			// Create management if needed
			CollisionsManagementOperation management = CollisionsManagementOperation.GetManagement(assemblyDoc);
			CollisionsFolderEntity folder = CollisionsFolderEntity.GetFolder(assemblyDoc);

			if (inRepresentationId.IsEmpty)
			{
				// Delete everything
				if (management != null)
				{
					ZalsaNia.Kernel.DB.Elements.Element.Delete(management);
				}

				if (folder != null)
				{
					ZalsaNia.Kernel.DB.Elements.Element.Delete(folder);
				}
			}
			else
			{
				if (folder == null)
				{
					folder = CollisionsFolderEntity.GetOrCreateFolder(assemblyDoc);
				}

				if (management == null)
				{
					management = CollisionsManagementOperation.GetOrCreateManagement(assemblyDoc);
				}

				// Update everything
				management.Representation = FindElement(inRepresentationId) as RepresentationEntity;
				management.FindsIntersections = inFindsIntersections;
				management.ExcludesThreadingTapping = inExcludesThreadingTapping;
				management.IsRefreshAuto = inIsRefreshAuto;
			}
		}

		/// <summary>
		/// Only updates a management that already exists; unlike SetCollisionsManagement, it never
		/// creates one, so the call has no effect on an assembly without collision management.
		/// </summary>
		public void SetCollisionsManagementCheckingMechanisms(DocumentId inDocumentId, bool inIsChecking)
		{
			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "SetCollisionsManagementCheckingMechanisms");
				WriteArgument("inDocumentId", inDocumentId);
				WriteArgument("inIsChecking", inIsChecking);
			}

			CheckModifying();

			AssemblyDocument assemblyDoc = (AssemblyDocument)FindDocument(inDocumentId);

			// Get management
			CollisionsManagementOperation management = CollisionsManagementOperation.GetManagement(assemblyDoc);

			// Update state
			if (management != null)
			{
				management.ChecksMechanisms = inIsChecking;
			}
		}

		/// <summary>
		/// Maps a published entity to its image inside the given occurrence and returns that
		/// image's id. Both ids are cast explicitly, so wrong element types throw.
		/// </summary>
		public ElementId GetOccurrencePublishing(ElementId inOccurrenceId, ElementId inPublishingId)
		{
			NodeEntity occurrence = (NodeEntity)FindElement(inOccurrenceId);
			Entity publishing = (Entity)FindElement(inPublishingId);

			return MakeElementId(occurrence.SearchPublishingImage(publishing));
		}

		/// <summary>
		/// Creates one FunctionInheritingOperation that copies the listed functions into an
		/// occurrence, and returns its id. The functions are collected in the order given, and the
		/// occurrence's document must be an AssemblyDocument for the cast to succeed. Occurrence is
		/// set in the initializer before SetFunctionsToCopy and Create run.
		/// </summary>
		public ElementId InheritOccurrenceFunctions(ElementId inOccurrenceId, List<ElementId> inFunctionIds)
		{
			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "InheritOccurrenceFunctions");
				WriteArgument("inOccurrenceId", inOccurrenceId);
				WriteArgument("inFunctionIds", inFunctionIds);
			}

			NodeEntity occurrence = (NodeEntity)FindElement(inOccurrenceId);

			EntityList functionsToCopy = new EntityList();

			foreach (ElementId functionId in inFunctionIds)
			{
				Entity function = (Entity)FindElement(functionId);
				functionsToCopy.Add(function);
			}

			FunctionInheritingOperation functionInherit = new FunctionInheritingOperation((AssemblyDocument)occurrence.Document, 0) { Occurrence = occurrence };
			functionInherit.SetFunctionsToCopy(functionsToCopy);
			functionInherit.Create();

			// Return the result
			ElementId outOperationId = MakeElementId(functionInherit);

			if (IsOn)
			{
				WriteArgument(null, outOperationId);
			}

			return outOperationId;
		}

		/// <summary>
		/// Returns the occurrence and two id lists read from an inheriting operation. Each foreach
		/// casts every item to the declared loop type, so an item of another type throws
		/// InvalidCastException. The lists are empty rather than null when the operation has
		/// nothing to report.
		/// </summary>
		public void GetFunctionsInheritingOperation(ElementId inOperationId, out ElementId outOccurrenceId, out List<ElementId> outFunctionIds, out List<ElementId> outChildIds)
		{
			FunctionInheritingOperation inheritance = (FunctionInheritingOperation)FindElement(inOperationId);

			outOccurrenceId = MakeElementId(inheritance.Occurrence);

			outFunctionIds = new List<ElementId>();
			foreach (ProvidedFunctionPublishingsFolderEntity function in inheritance.InheritedProvidedFunctions)
			{
				outFunctionIds.Add(MakeElementId(function));
			}

			outChildIds = new List<ElementId>();
			foreach (FunctionPublishingsFolderEntity child in inheritance.ChildrenFunctionPublishingsFolders)
			{
				outChildIds.Add(MakeElementId(child));
			}
		}

		/// <summary>
		/// Adds a frame-on-frame constraint with one offset distance and three rotation angles to a
		/// positioning. A positioning id that does not resolve to a ConstrainedPositioningOperation
		/// returns ElementId.Empty without journaling a result. The constraint is built in the
		/// positioning's document: frames are converted without document context, while distances
		/// and angles are converted in that document.
		/// </summary>
		public ElementId CreateFrameOnFrameConstraint(ElementId inPositioningId, SmartFrame3D inSourceFrame, SmartFrame3D inDestinationFrame, SmartReal inOffsetDistance, bool inIsOffsetReversed, SmartReal inXRotationAngle, bool inIsXRotationReversed, SmartReal inYRotationAngle, bool inIsYRotationReversed, SmartReal inZRotationAngle, bool inIsZRotationReversed, bool inRotatesZYX)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "CreateFrameOnFrameConstraint");
				WriteArgument("inPositioningId", inPositioningId);
				WriteArgument("inSourceFrame", inSourceFrame);
				WriteArgument("inDestinationFrame", inDestinationFrame);
				WriteArgument("inOffsetDistance", inOffsetDistance);
				WriteArgument("inIsOffsetReversed", inIsOffsetReversed);
				WriteArgument("inXRotationAngle", inXRotationAngle);
				WriteArgument("inIsXRotationReversed", inIsXRotationReversed);
				WriteArgument("inYRotationAngle", inYRotationAngle);
				WriteArgument("inIsYRotationReversed", inIsYRotationReversed);
				WriteArgument("inZRotationAngle", inZRotationAngle);
				WriteArgument("inIsZRotationReversed", inIsZRotationReversed);
				WriteArgument("inRotatesZYX", inRotatesZYX);
			}

			CheckModifying();

			// Get positioning

			ConstrainedPositioningOperation positioning = FindElement(inPositioningId) as ConstrainedPositioningOperation;

			if (positioning == null)
			{
				// Give up if the positioning is not compatible
				return ElementId.Empty;
			}

			// Create the constraint
			DesignDocument assemblyDoc = positioning.Document;

			FrameOnFrameConstraintEntity constraint = new FrameOnFrameConstraintEntity(assemblyDoc, 0);
			constraint.SourceFrame = FromAutomating(inSourceFrame);
			constraint.DestinationFrame = FromAutomating(inDestinationFrame);
			constraint.Offset = FromAutomating(inOffsetDistance, assemblyDoc);
			constraint.IsOffsetReversed = inIsOffsetReversed;
			constraint.XAngle = FromAutomating(inXRotationAngle, assemblyDoc);
			constraint.IsXAngleReversed = inIsXRotationReversed;
			constraint.YAngle = FromAutomating(inYRotationAngle, assemblyDoc);
			constraint.IsYAngleReversed = inIsYRotationReversed;
			constraint.ZAngle = FromAutomating(inZRotationAngle, assemblyDoc);
			constraint.IsZAngleReversed = inIsZRotationReversed;
			constraint.RotatesZYX = inRotatesZYX;

			// The constraint is only attached once every property has been set.
			positioning.AddConstraint(constraint);

			// Return the result
			ElementId outConstraintId = MakeElementId(constraint);

			if (IsOn)
			{
				WriteArgument(null, outConstraintId);
			}

			return outConstraintId;
		}

		/// <summary>
		/// Same as CreateFrameOnFrameConstraint, but with separate X, Y and Z offsets. The Z offset
		/// goes into the single Offset property, and X and Y go into XOffset and YOffset. For
		/// example, offsets of 5, 0 and 10 along X, Y and Z give Offset 10, XOffset 5 and YOffset
		/// 0, each with its own reversal flag.
		/// </summary>
		public ElementId CreateFrameOnFrameConstraintWithXYOffsets(ElementId inPositioningId, SmartFrame3D inSourceFrame, SmartFrame3D inDestinationFrame, SmartReal inXOffsetDistance, bool inIsXOffsetReversed, SmartReal inYOffsetDistance, bool inIsYOffsetReversed, SmartReal inZOffsetDistance, bool inIsZOffsetReversed, SmartReal inXRotationAngle, bool inIsXRotationReversed, SmartReal inYRotationAngle, bool inIsYRotationReversed, SmartReal inZRotationAngle, bool inIsZRotationReversed, bool inRotatesZYX)
		{
			CheckIsValid(TXProductModule.Design);

			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "CreateFrameOnFrameConstraintWithXYOffsets");
				WriteArgument("inPositioningId", inPositioningId);
				WriteArgument("inSourceFrame", inSourceFrame);
				WriteArgument("inDestinationFrame", inDestinationFrame);
				WriteArgument("inXOffsetDistance", inXOffsetDistance);
				WriteArgument("inIsXOffsetReversed", inIsXOffsetReversed);
				WriteArgument("inYOffsetDistance", inYOffsetDistance);
				WriteArgument("inIsYOffsetReversed", inIsYOffsetReversed);
				WriteArgument("inZOffsetDistance", inZOffsetDistance);
				WriteArgument("inIsZOffsetReversed", inIsZOffsetReversed);
				WriteArgument("inXRotationAngle", inXRotationAngle);
				WriteArgument("inIsXRotationReversed", inIsXRotationReversed);
				WriteArgument("inYRotationAngle", inYRotationAngle);
				WriteArgument("inIsYRotationReversed", inIsYRotationReversed);
				WriteArgument("inZRotationAngle", inZRotationAngle);
				WriteArgument("inIsZRotationReversed", inIsZRotationReversed);
				WriteArgument("inRotatesZYX", inRotatesZYX);
			}

			CheckModifying();

			// Get positioning

			ConstrainedPositioningOperation positioning = FindElement(inPositioningId) as ConstrainedPositioningOperation;

			if (positioning == null)
			{
				// Give up if the positioning is not compatible
				return ElementId.Empty;
			}

			// Create the constraint
			DesignDocument assemblyDoc = positioning.Document;

			FrameOnFrameConstraintEntity constraint = new FrameOnFrameConstraintEntity(assemblyDoc, 0);
			constraint.SourceFrame = FromAutomating(inSourceFrame);
			constraint.DestinationFrame = FromAutomating(inDestinationFrame);
			constraint.Offset = FromAutomating(inZOffsetDistance, assemblyDoc);
			constraint.IsOffsetReversed = inIsZOffsetReversed;
			constraint.XOffset = FromAutomating(inXOffsetDistance, assemblyDoc);
			constraint.IsXOffsetReversed = inIsXOffsetReversed;
			constraint.YOffset = FromAutomating(inYOffsetDistance, assemblyDoc);
			constraint.IsYOffsetReversed = inIsYOffsetReversed;
			constraint.XAngle = FromAutomating(inXRotationAngle, assemblyDoc);
			constraint.IsXAngleReversed = inIsXRotationReversed;
			constraint.YAngle = FromAutomating(inYRotationAngle, assemblyDoc);
			constraint.IsYAngleReversed = inIsYRotationReversed;
			constraint.ZAngle = FromAutomating(inZRotationAngle, assemblyDoc);
			constraint.IsZAngleReversed = inIsZRotationReversed;
			constraint.RotatesZYX = inRotatesZYX;

			positioning.AddConstraint(constraint);

			// Return the result
			ElementId outConstraintId = MakeElementId(constraint);

			if (IsOn)
			{
				WriteArgument(null, outConstraintId);
			}

			return outConstraintId;
		}

		/// <summary>
		/// Lists the ids of the entities in the assembly's parts folder, in folder order. The cast
		/// throws InvalidCastException for a document that is not an assembly.
		/// </summary>
		public List<ElementId> GetParts(DocumentId inDocumentId)
		{
			AssemblyDocument assemblyDoc = (AssemblyDocument)FindDocument(inDocumentId);

			// Result
			List<ElementId> outPartIds = new List<ElementId>();

			foreach (Entity part in assemblyDoc.PartsFolderEntity.Entities)
			{
				outPartIds.Add(MakeElementId(part));
			}

			return outPartIds;
		}

		/// <summary>
		/// The as-cast makes a wrong element type give false instead of throwing.
		/// </summary>
		public bool IsInclusion(ElementId inElementId)
		{
			return FindElement(inElementId) as InclusionOperation != null;
		}

		/// <summary>
		/// An element counts as a part occurrence only if it is a PartEntity and its IsOccurrence
		/// flag is set.
		/// </summary>
		public bool IsPartOccurrence(ElementId inElementId)
		{
			PartEntity occurrence = FindElement(inElementId) as PartEntity;

			return occurrence != null && occurrence.IsOccurrence;
		}

		public bool IsAssemblyOccurrence(ElementId inElementId)
		{
			AssemblyEntity occurrence = FindElement(inElementId) as AssemblyEntity;

			return occurrence != null && occurrence.IsOccurrence;
		}

		/// <summary>
		/// Reads the definition document through the occurrence info; the entity must be an
		/// occurrence for that to be meaningful.
		/// </summary>
		public DocumentId GetOccurrenceDefinition(ElementId inOccurrenceId)
		{
			Entity occurrence = (Entity)FindElement(inOccurrenceId);

			return MakeDocumentId(occurrence.OccurrenceInfo.DefinitionDocument);
		}

		/// <summary>
		/// Runs the interactive occurrence picker and blocks until its dialog closes. The kernel
		/// automating flag is saved, cleared while the command runs, and restored on both return
		/// paths. If the command opens no such dialog, the result is None with an empty answer.
		/// outAnswer is filled only when the answer type is Yes.
		/// </summary>
		public UserAnswerType AskOccurrence(UserQuestion inQuestion, bool inAcceptsPositioned, bool inAcceptsInPlace, bool inAcceptsPart, bool inAcceptsAssembly, bool inAcceptsMechanism, ElementId inSuggestion, out ElementId outAnswer)
		{
			// Default result
			outAnswer = ElementId.Empty;

			// Build command

			AssembliesAskOccurrenceCommand command = new AssembliesAskOccurrenceCommand(inQuestion, inAcceptsPositioned, inAcceptsInPlace, inAcceptsPart, inAcceptsAssembly, inAcceptsMechanism, inSuggestion);

			// Invoke command

			bool isOn = ZalsaNia.Kernel.SX.Automating.IsOn;

			ZalsaNia.Kernel.SX.Automating.IsOn = false;

			command.DoInvoke();

			AssembliesAskOccurrenceDialog dlg = command.ActiveDialog as AssembliesAskOccurrenceDialog;

			if (dlg == null)
			{
				// Restore
				ZalsaNia.Kernel.SX.Automating.IsOn = isOn;

				return UserAnswerType.None;
			}

			// Polling keeps processing window messages and idle events every 100 ms, so the dialog
			// stays responsive while this call waits.
			while (!dlg.IsClosed)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Windows.Forms.Application.RaiseIdle(EventArgs.Empty);

				System.Threading.Thread.Sleep(100);
			}

			// Restore
			ZalsaNia.Kernel.SX.Automating.IsOn = isOn;

			// Get information
			if (dlg.AnswerType == UserAnswerType.Yes)
			{
				outAnswer = dlg.Answer;
			}

			return dlg.AnswerType;
		}

		/// <summary>
		/// Derives a modifiable copy of a part occurrence and replaces the occurrence with it. A
		/// definition occurrence gets only a part derivation. Otherwise the assembly-level
		/// derivation and replacement are made as well, but only the part derivation document is
		/// returned and journaled. The element must be a PartEntity, or the cast throws.
		/// </summary>
		public DocumentId DerivePartForModification(ElementId inOccurrenceId, bool inUseDefaultTemplate)
		{
			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "DerivePartForModification");
				WriteArgument("inOccurrenceId", inOccurrenceId);
				WriteArgument("inUseDefaultTemplate", inUseDefaultTemplate);
			}

			// Get the part
			PartEntity part = (PartEntity)FindElement(inOccurrenceId);

			// Derivation output
			PartDocument outDerivationDocument;
			if (part.IsDefinitionOccurrence)
			{
				// Do part derivation
				DerivationCreation derivation;
				DerivationReplacementOperation derivationReplacement;

				DerivationCreation.MakePartDerivationAndReplacement(part, true, inUseDefaultTemplate, out derivation, out derivationReplacement, out outDerivationDocument);
			}
			else
			{
				// Do assemblies derivation
				DerivationCreation partDerivation;
				DerivationReplacementOperation partDerivationReplacement;
				DerivationCreation assemblyDerivation;
				DerivationReplacementOperation assemblyDerivationReplacement;
				AssemblyDocument assemblyDerivationDocument;

				DerivationCreation.MakeDerivationsAndReplacements(part, true, inUseDefaultTemplate, out partDerivation, out partDerivationReplacement, out outDerivationDocument, out assemblyDerivation, out assemblyDerivationReplacement, out assemblyDerivationDocument);
			}

			// Return the result
			DocumentId outDocumentId = MakeDocumentId(outDerivationDocument);

			if (IsOn)
			{
				WriteArgument(null, outDocumentId);
			}

			return outDocumentId;
		}

		/// <summary>
		/// Returns the BOM index stored on the node as an occurrence; the element must be a
		/// NodeEntity.
		/// </summary>
		public string GetNodeBomIndex(ZalsaNia.Kernel.Automating.ElementId inNodeId)
		{
			return ((NodeEntity)FindElement(inNodeId)).OccurrenceBomIndex;
		}

		/// <summary>
		/// Journals the call, checks that the model may be modified, and then overwrites the node's
		/// occurrence BOM index.
		/// </summary>
		public void SetNodeBomIndex(ZalsaNia.Kernel.Automating.ElementId inNodeId, string inBomIndex)
		{
			if (IsOn)
			{
				WriteCall("ZalsaNiaDesignHost", "Assemblies", "SetNodeBomIndex");
				WriteArgument("inNodeId", inNodeId);
				WriteArgument("inBomIndex", inBomIndex);
			}

			CheckModifying();

			((NodeEntity)FindElement(inNodeId)).OccurrenceBomIndex = inBomIndex;
		}

		/// <summary>
		/// Returns two parallel lists: outDefinitions[i] describes outProperties[i]. Each
		/// definition is built from the Domain and Name of the property's Gun id, and each value
		/// goes through PropertyConverter. A node with no occurrence properties gives two empty
		/// lists.
		/// </summary>
		public void GetNodeProperties(ZalsaNia.Kernel.Automating.ElementId inNodeId, out List<ZalsaNia.Kernel.Automating.PropertyDefinition> outDefinitions, out List<ZalsaNia.Kernel.Automating.Property> outProperties)
		{
			NodeEntity node = (NodeEntity)FindElement(inNodeId);

			outDefinitions = new List<ZalsaNia.Kernel.Automating.PropertyDefinition>();
			outProperties = new List<ZalsaNia.Kernel.Automating.Property>();

			foreach (PropertyWithDefinition propertyWithDefinition in node.OccurrenceProperties)
			{
				ZalsaNia.Kernel.SX.Gun definition = propertyWithDefinition.Id;

				outDefinitions.Add(new ZalsaNia.Kernel.Automating.PropertyDefinition(definition.Domain, definition.Name));
				outProperties.Add(PropertyConverter.ToAutomating(propertyWithDefinition.Value));
			}
		}

		#endregion
	}
}
