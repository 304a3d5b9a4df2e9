// Stand-in for the CAD program's automation contract: the interfaces that the hosts serve.
using System.Collections.Generic;
using ZalsaNia.Kernel.Automating;

namespace ZalsaNia.Cad.Design.Automating
{
  public interface IParts
  {
    bool IsPart( DocumentId inDocumentId );

    bool IsDerivedPart( DocumentId inDocumentId );

    DocumentId GetMaterial( DocumentId inDocumentId );

    bool IsMaterialDerived( DocumentId inDocumentId );

    void SetMaterial( DocumentId inDocumentId, DocumentId inMaterialDocumentId );

    DocumentId GetCoating( DocumentId inDocumentId );

    bool IsCoatingDerived( DocumentId inDocumentId );

    void SetCoating( DocumentId inDocumentId, DocumentId inCoatingDocumentId );

    DocumentId GetFinishing( DocumentId inDocumentId );

    bool IsFinishingDerived( DocumentId inDocumentId );

    void SetFinishing( DocumentId inDocumentId, DocumentId inFinishingDocumentId );

    void GetEnclosingBoxManagement( DocumentId inDocumentId, out EnclosingBoxManagementType outType, out SmartFrame3D outAlignmentFrame, out SmartFrame3D outBoxFrame, out SmartReal outBoxXSize, out SmartReal outBoxYSize, out SmartReal outBoxZSize );

    ElementId GetEnclosingBoxFrame( DocumentId inDocumentId );

    void GetEnclosingBoxParameters( DocumentId inDocumentId, out ElementId outBoxXSize, out ElementId outBoxYSize, out ElementId outBoxZSize );

    void SetEnclosingBoxManagement( DocumentId inDocumentId, EnclosingBoxManagementType inType, SmartFrame3D inAlignmentFrame, SmartFrame3D inBoxFrame, SmartReal inBoxXSize, SmartReal inBoxYSize, SmartReal inBoxZSize );

    void GetEnclosingCylinderManagement( DocumentId inDocumentId, out EnclosingCylinderManagementType outType, out SmartAxis3D outCylinderAxis, out SmartPoint3D outCenteringPoint, out SmartReal outCylinderDiameter, out SmartReal outCylinderLength );

    ElementId GetEnclosingCylinderAxis( DocumentId inDocumentId );

    ElementId GetEnclosingCylinderCenterPoint( DocumentId inDocumentId );

    void GetEnclosingCylinderParameters( DocumentId inDocumentId, out ElementId outCylinderDiameter, out ElementId outCylinderLength );

    void SetEnclosingCylinderManagement( DocumentId inDocumentId, EnclosingCylinderManagementType inType, SmartAxis3D inCylinderAxis, SmartPoint3D inCenteringPoint, SmartReal inCylinderDiameter, SmartReal inCylinderLength );
  }

  public interface IAssemblies
  {
    bool IsAssembly( DocumentId inDocumentId );

    BomRoot GetBom( DocumentId inDocumentId );

    void LinkBom( DocumentId inDocumentId, DocumentId inBomDocumentId, bool inGroupItemsByProperties );

    ElementId CreatePositioning( DocumentId inDocumentId );

    DocumentId GetInclusionDefinitionDocument( ElementId inElementId );

    ElementId GetInclusionChildOccurrence( ElementId inElementId );

    ElementId CreateInclusion( DocumentId inDocumentId, ElementId inPositioningId, string inOccurrenceName, DocumentId inDefinitionId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues, bool inAutomaticallyFillsRepresentations, ElementId inConfigurationId, ElementId inRigidGroupId, bool inIsRigid, bool inInheritsRigidGroups, bool inInheritsJoints, bool inInheritsForces, Transform3D inTransform, bool inIsFixed );

    void GetInclusionCodeAndDrivers( ElementId inElementId, out string outCode, out List<string> outDriverNames, out List<ZalsaNia.Kernel.Automating.SmartObject> outDriverValues );

    void SetInclusionCodeAndDrivers( ElementId inElementId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues );

    void RedirectInclusion( ElementId inElementId, DocumentId inDefinitionId );

    void RedirectInclusionWithCodeAndDrivers( ElementId inElementId, DocumentId inDefinitionId, string inCode, List<string> inDriverNames, List<ZalsaNia.Kernel.Automating.SmartObject> inDriverValues );

    void TransformInclusion( ElementId inElementId, Transform3D inTransform );

    void GetCollisionsManagement( DocumentId inDocumentId, out ElementId outRepresentationId, out bool outFindsIntersections, out bool outExcludesThreadingTapping, out bool outIsRefreshAuto );

    bool IsCollisionsManagementCheckingMechanisms( DocumentId inDocumentId );

    void SetCollisionsManagement( DocumentId inDocumentId, ElementId inRepresentationId, bool inFindsIntersections, bool inExcludesThreadingTapping, bool inIsRefreshAuto );

    void SetCollisionsManagementCheckingMechanisms( DocumentId inDocumentId, bool inIsChecking );

    ElementId GetOccurrencePublishing( ElementId inOccurrenceId, ElementId inPublishingId );

    ElementId InheritOccurrenceFunctions( ElementId inOccurrenceId, List<ElementId> inFunctionIds );

    void GetFunctionsInheritingOperation( ElementId inOperationId, out ElementId outOccurrenceId, out List<ElementId> outFunctionIds, out List<ElementId> outChildIds );

    ElementId CreateFrameOnFrameConstraint( ElementId inPositioningId, SmartFrame3D inSourceFrame, SmartFrame3D inDestinationFrame, SmartReal inOffsetDistance, bool inIsOffsetReversed, SmartReal inXRotationAngle, bool inIsXRotationReversed, SmartReal inYRotationAngle, bool inIsYRotationReversed, SmartReal inZRotationAngle, bool inIsZRotationReversed, bool inRotatesZYX );

    ElementId CreateFrameOnFrameConstraintWithXYOffsets( ElementId inPositioningId, SmartFrame3D inSourceFrame, SmartFrame3D inDestinationFrame, SmartReal inXOffsetDistance, bool inIsXOffsetReversed, SmartReal inYOffsetDistance, bool inIsYOffsetReversed, SmartReal inZOffsetDistance, bool inIsZOffsetReversed, SmartReal inXRotationAngle, bool inIsXRotationReversed, SmartReal inYRotationAngle, bool inIsYRotationReversed, SmartReal inZRotationAngle, bool inIsZRotationReversed, bool inRotatesZYX );

    List<ElementId> GetParts( DocumentId inDocumentId );

    bool IsInclusion( ElementId inElementId );

    bool IsPartOccurrence( ElementId inElementId );

    bool IsAssemblyOccurrence( ElementId inElementId );

    DocumentId GetOccurrenceDefinition( ElementId inOccurrenceId );

    UserAnswerType AskOccurrence( UserQuestion inQuestion, bool inAcceptsPositioned, bool inAcceptsInPlace, bool inAcceptsPart, bool inAcceptsAssembly, bool inAcceptsMechanism, ElementId inSuggestion, out ElementId outAnswer );

    DocumentId DerivePartForModification( ElementId inOccurrenceId, bool inUseDefaultTemplate );

    string GetNodeBomIndex( ZalsaNia.Kernel.Automating.ElementId inNodeId );

    void SetNodeBomIndex( ZalsaNia.Kernel.Automating.ElementId inNodeId, string inBomIndex );

    void GetNodeProperties( ZalsaNia.Kernel.Automating.ElementId inNodeId, out List<ZalsaNia.Kernel.Automating.PropertyDefinition> outDefinitions, out List<ZalsaNia.Kernel.Automating.Property> outProperties );
  }

  public interface IRepresentations
  {
    List<ElementId> GetRepresentations( DocumentId inDocumentId );

    ElementId GetCurrentRepresentation( DocumentId inDocumentId );

    void SetCurrentRepresentation( ElementId inElementId );

    ElementId GetDetailedRepresentation( DocumentId inDocumentId );

    ElementId GetDesignRepresentation( DocumentId inDocumentId );

    ElementId GetSimplifiedRepresentation( DocumentId inDocumentId );

    ElementId CreateSimplifiedRepresentation( DocumentId inDocumentId );

    ElementId CreateRepresentation( DocumentId inDocumentId );

    List<ElementId> GetRepresentationConstituents( ElementId inElementId );

    void AddRepresentationConstituent( ElementId inElementId, ElementId inConstituentId );

    void RemoveRepresentationConstituent( ElementId inElementId, ElementId inConstituentId );
  }

  public interface IMechanisms
  {
    bool IsMechanism( DocumentId inDocumentId );

    void MakeMechanism( DocumentId inDocumentId, bool inInheritsRigidGroups, bool inInheritsJoints, bool inInheritsForces );

    void UnmakeMechanism( DocumentId inDocumentId );

    List<ElementId> GetRigidGroups( DocumentId inDocumentId );

    ElementId GetGroundRigidGroup( DocumentId inDocumentId );

    ElementId CreateRigidGroup( DocumentId inDocumentId, List<ElementId> inConstituentIds, bool inIsInvalidWhenEmpty );

    List<ElementId> GetRigidGroupConstituents( ElementId inElementId );

    void AddRigidGroupConstituent( ElementId inElementId, ElementId inConstituentId );

    void RemoveRigidGroupConstituent( ElementId inElementId, ElementId inConstituentId );

    List<ElementId> GetJoints( DocumentId inDocumentId );

    ElementId GetJointsFolder( DocumentId inDocumentId );

    JointType GetJointType( ElementId inElementId );

    List<ElementId> GetJointRigidGroups( ElementId inElementId );

    void GetRevoluteJoint( ElementId inElementId, out ElementId outFirstRigidGroupId, out ElementId outSecondRigidGroupId, out SmartAxis3D outRotationAxis, out SmartPoint3D outCenterPoint, out bool outIsMultiTurns, out SmartReal outInitialAngle, out SmartReal outMinimumAngle, out SmartReal outMaximumAngle );

    ElementId CreateRevoluteJoint( DocumentId inDocumentId, ElementId inFirstRigidGroupId, ElementId inSecondRigidGroupId, SmartAxis3D inRotationAxis, SmartPoint3D inCenterPoint, bool inIsMultiTurns, SmartReal inInitialAngle, SmartReal inMinimumAngle, SmartReal inMaximumAngle );

    void GetPrismaticJoint( ElementId inElementId, out ElementId outFirstRigidGroupId, out ElementId outSecondRigidGroupId, out SmartDirection3D outTranslationDirection, out SmartReal outInitialDistance, out SmartReal outMinimumDistance, out SmartReal outMaximumDistance );

    ElementId CreatePrismaticJoint( DocumentId inDocumentId, ElementId inFirstRigidGroupId, ElementId inSecondRigidGroupId, SmartDirection3D inTranslationDirection, SmartReal inInitialDistance, SmartReal inMinimumDistance, SmartReal inMaximumDistance );

    void GetCylindricalJoint( ElementId inElementId, out ElementId outFirstRigidGroupId, out ElementId outSecondRigidGroupId, out SmartAxis3D outAxis, out SmartReal outInitialDistance, out SmartReal outMinimumDistance, out SmartReal outMaximumDistance );

    ElementId CreateCylindricalJoint( DocumentId inDocumentId, ElementId inFirstRigidGroupId, ElementId inSecondRigidGroupId, SmartAxis3D inAxis, SmartReal inInitialDistance, SmartReal inMinimumDistance, SmartReal inMaximumDistance );

    void GetSphericalJoint( ElementId inElementId, out ElementId outFirstRigidGroupId, out ElementId outSecondRigidGroupId, out SmartPoint3D outCenterPoint, out SmartDirection3D outFirstDirection, out SmartDirection3D outSecondDirection, out SmartReal outMaximumAngle );

    ElementId CreateSphericalJoint( DocumentId inDocumentId, ElementId inFirstRigidGroupId, ElementId inSecondRigidGroupId, SmartPoint3D inCenterPoint, SmartDirection3D inFirstDirection, SmartDirection3D inSecondDirection, SmartReal inMaximumAngle );

    List<ElementId> GetForces( DocumentId inDocumentId );

    ElementId GetForcesFolder( DocumentId inDocumentId );

    List<ElementId> GetConfigurations( DocumentId inDocumentId );

    ElementId GetDesignConfiguration( DocumentId inDocumentId );

    ElementId GetMechanismStage( DocumentId inDocumentId );
  }

  public interface ISimulations
  {
    List<ElementId> GetTasks( DocumentId inDocumentId );

    TaskType GetTaskType( ElementId inElementId );

    void GetRigidGroupDrivingTask( ElementId inElementId, out RigidGroupDrivingType outType, out ElementId outRigidGroupId, out SmartFrame3D outDrivingFrame, out List<SmartReal> outTimes, out List<SmartReal> outRotationsX, out List<SmartReal> outRotationsY, out List<SmartReal> outRotationsZ, out List<SmartReal> outTranslationsX, out List<SmartReal> outTranslationsY, out List<SmartReal> outTranslationsZ, out List<bool> outIsCirculars );

    void SetRigidGroupDrivingTask( ElementId inElementId, RigidGroupDrivingType inType, ElementId inRigidGroupId, SmartFrame3D inDrivingFrame, List<SmartReal> inTimes, List<SmartReal> inRotationsX, List<SmartReal> inRotationsY, List<SmartReal> inRotationsZ, List<SmartReal> inTranslationsX, List<SmartReal> inTranslationsY, List<SmartReal> inTranslationsZ, List<bool> inIsCirculars );

    ElementId CreateRigidGroupDrivingTask( DocumentId inDocumentId, RigidGroupDrivingType inType, ElementId inRigidGroupId, SmartFrame3D inDrivingFrame, List<SmartReal> inTimes, List<SmartReal> inRotationsX, List<SmartReal> inRotationsY, List<SmartReal> inRotationsZ, List<SmartReal> inTranslationsX, List<SmartReal> inTranslationsY, List<SmartReal> inTranslationsZ, List<bool> inIsCirculars );

    void GetJointsDrivingTask( ElementId inElementId, out JointDrivingType outType, out JointDrivingInterpolationType outInterpolationType, out List<SmartReal> outTimes, out List<ElementId> outJointIds, out List<List<SmartReal>> outValues );

    void SetJointsDrivingTask( ElementId inElementId, JointDrivingType inType, JointDrivingInterpolationType inInterpolationType, List<SmartReal> inTimes, List<ElementId> inJointIds, List<List<SmartReal>> inValues );

    ElementId CreateJointsDrivingTask( DocumentId inDocumentId, JointDrivingType inType, JointDrivingInterpolationType inInterpolationType, List<SmartReal> inTimes, List<ElementId> inJointIds, List<List<SmartReal>> inValues );

    void GetForcesDrivingTask( ElementId inElementId, out ForceDrivingInterpolationType outInterpolationType, out List<SmartReal> outTimes, out List<ElementId> outForceIds, out List<List<SmartReal>> outValues );

    void SetForcesDrivingTask( ElementId inElementId, ForceDrivingInterpolationType inInterpolationType, List<SmartReal> inTimes, List<ElementId> inForceIds, List<List<SmartReal>> inValues );

    ElementId CreateForcesDrivingTask( DocumentId inDocumentId, ForceDrivingInterpolationType inInterpolationType, List<SmartReal> inTimes, List<ElementId> inForceIds, List<List<SmartReal>> inValues );

    void GetVisibilityChangeTask( ElementId inElementId, out bool outIsHiding, out List<ElementId> outRigidGroupIds );

    void SetVisibilityChangeTask( ElementId inElementId, bool inIsHiding, List<ElementId> inRigidGroupIds );

    ElementId CreateVisibilityChangeTask( DocumentId inDocumentId, bool inIsHiding, List<ElementId> inRigidGroupIds );

    void GetGripChangeTask( ElementId inElementId, out bool outIsGripping, out ElementId outGrippingRigidGroupId, out List<ElementId> outRigidGroupIds );

    void SetGripChangeTask( ElementId inElementId, bool inIsGripping, ElementId inGrippingRigidGroupId, List<ElementId> inRigidGroupIds );

    ElementId CreateGripChangeTask( DocumentId inDocumentId, bool inIsGripping, ElementId inGrippingRigidGroupId, List<ElementId> inRigidGroupIds );

    List<ElementId> GetScenarios( DocumentId inDocumentId );

    void GetScenario( ElementId inElementId, out List<byte> outTrackIds, out List<string> outTrackNames, out List<ElementId> outTaskIds, out List<bool> outTaskIsActives, out List<SmartReal> outTaskStartTimes, out List<byte> outTaskTrackIds );

    ElementId CreateScenario( DocumentId inDocumentId, List<byte> inTrackIds, List<string> inTrackNames, List<ElementId> inTaskIds, List<bool> inTaskIsActives, List<SmartReal> inTaskStartTimes, List<byte> inTaskTrackIds );

    List<ElementId> GetSimulations( DocumentId inDocumentId );

    ElementId GetCurrentSimulation( DocumentId inDocumentId );

    void SetCurrentSimulation( DocumentId inDocumentId, ElementId inSimulationId );

    ElementId CreateKinematicsSimulation( DocumentId inDocumentId, ElementId inStartConfigurationId, ElementId inScenarioId, SmartInteger inPositionsPerSecond, SmartInteger inStepsPerPosition, bool inIsRefreshAuto );
  }

  public interface ITools
  {
    bool IsSymmetrical( DocumentId inDocumentId );

    List<ElementId> GetSymmetries( DocumentId inDocumentId );

    SymmetryType GetSymmetryType( ElementId inElementId );

    void GetPlaneSymmetry( ElementId inElementId, out SmartPlane3D outPlane );

    void SetPlaneSymmetry( ElementId inElementId, SmartPlane3D inPlane );

    ElementId CreatePlaneSymmetry( DocumentId inDocumentId, SmartPlane3D inPlane );

    void GetRevolutionSymmetry( ElementId inElementId, out SmartAxis3D outAxis );

    void SetRevolutionSymmetry( ElementId inElementId, SmartAxis3D inAxis );

    ElementId CreateRevolutionSymmetry( DocumentId inDocumentId, SmartAxis3D inAxis );

    DocumentId SearchSymmetricalDocument( DocumentId inDocumentId );

    DocumentId SearchMirrorDocument( DocumentId inDocumentId );

    bool IsMirror( DocumentId inDocumentId );

    DocumentId CreateMirrorDocument( PdmObjectId inOwnerId, DocumentId inDocumentId, bool inUseDefaultTemplate );

    bool IsDerived( DocumentId inDocumentId );

    DocumentId GetBaseDocument( DocumentId inDocumentId );

    void GetDerivationInheritances( DocumentId inDocumentId, out bool outName, out bool outDescription, out bool outCode, out bool outPartNumber, out bool outComplementaryPartNumber, out bool outManufacturer, out bool outManufacturerPartNumber, out bool outComment, out List<ElementId> outOtherSystemParameters, out bool outNonSystemParameters, out bool outPoints, out bool outAxes, out bool outPlanes, out bool outFrames, out bool outSketches, out bool outShapes, out bool outPublishings, out bool outFunctions, out bool outSymmetries, out bool outUnsectionabilities, out bool outRepresentations, out bool outSets, out bool outCameras );

    void SetDerivationInheritances( DocumentId inDocumentId, bool inName, bool inDescription, bool inCode, bool inPartNumber, bool inComplementaryPartNumber, bool inManufacturer, bool inManufacturerPartNumber, bool inComment, List<ElementId> inOtherSystemParameters, bool inNonSystemParameters, bool inPoints, bool inAxes, bool inPlanes, bool inFrames, bool inSketches, bool inShapes, bool inPublishings, bool inFunctions, bool inSymmetries, bool inUnsectionabilities, bool inRepresentations, bool inSets, bool inCameras );

    DocumentId CreateDerivedDocument( PdmObjectId inOwnerId, DocumentId inDocumentId, bool inUseDefaultTemplate );

    void GetStockManagement( DocumentId inDocumentId, out StockManagementType outType, out DocumentId outStockDocumentId, out ElementId outStockOccurrenceId, out SmartText outStockName, out SmartText outStockDescription, out SmartText outStockPartNumber, out SmartText outStockMajorRevision );

    void GetStockManagement2( DocumentId inDocumentId, out StockManagementType outType, out DocumentId outStockDocumentId, out ElementId outStockOccurrenceId, out SmartText outStockName, out SmartText outStockDescription, out SmartText outStockPartNumber, out SmartText outStockMajorRevision, out SmartText outStockDimensions );

    void GetStockParameters( DocumentId inDocumentId, out ElementId outStockName, out ElementId outStockDescription, out ElementId outStockPartNumber, out ElementId outStockMajorRevision );

    void GetStockParameters2( DocumentId inDocumentId, out ElementId outStockName, out ElementId outStockDescription, out ElementId outStockPartNumber, out ElementId outStockMajorRevision, out ElementId outStockDimensions );

    void SetStockManagement( DocumentId inDocumentId, StockManagementType inType, DocumentId inStockDocumentId, ElementId inStockOccurrenceId, SmartText inStockName, SmartText inStockDescription, SmartText inStockPartNumber, SmartText inStockMajorRevision );

    void SetStockManagement2( DocumentId inDocumentId, StockManagementType inType, DocumentId inStockDocumentId, ElementId inStockOccurrenceId, SmartText inStockName, SmartText inStockDescription, SmartText inStockPartNumber, SmartText inStockMajorRevision, SmartText inStockDimensions );
  }

  public interface IUnfoldings
  {
    bool IsUnfolding( DocumentId inDocumentId );

    void GetPartToUnfold( DocumentId inDocumentId, out DocumentId outPartDocumentId, out ElementId outRepresentationId, out ElementId outShapeId );

    void SetPartToUnfold( DocumentId inDocumentId, ElementId inRepresentationId, ElementId inShapeId );
  }

  public interface IBoms
  {
    List<PropertyDefinition> GetPropertyDefinitions();

    bool IsBom( DocumentId inDocumentId );

    ElementId GetSourceRepresentation( DocumentId inDocumentId );

    void SetSourceRepresentation( DocumentId inDocumentId, ElementId inRepresentationId );

    List<ElementId> GetSourceSets( DocumentId inDocumentId );

    void SetSourceSets( DocumentId inDocumentId, List<ElementId> inSetIds );

    int GetColumnCount( DocumentId inDocumentId );

    bool IsColumnVisible( DocumentId inDocumentId, int inColumnIx );

    PropertyDefinition GetColumnPropertyDefinition( DocumentId inDocumentId, int inColumnIx );

    string GetColumnTitle( DocumentId inDocumentId, int inColumnIx );

    bool IsColumnTitleForced( DocumentId inDocumentId, int inColumnIx );

    void ForceColumnTitle( DocumentId inDocumentId, int inColumnIx, string inTitle );

    void UnforceColumnTitle( DocumentId inDocumentId, int inColumnIx );

    int GetRootRow( DocumentId inDocumentId );

    bool IsRowActive( DocumentId inDocumentId, int inRowId );

    void ActivateRow( DocumentId inDocumentId, int inRowId );

    void DeactivateRow( DocumentId inDocumentId, int inRowId );

    void GetRowContents( DocumentId inDocumentId, int inRowId, out List<Property> outProperties, out List<string> outTexts );

    List<int> GetRowChildrenRows( DocumentId inDocumentId, int inRowId );

    List<ElementId> GetRowCountedEntities( DocumentId inDocumentId, int inRowId );

    void GetForcedCells( DocumentId inDocumentId, out List<int> outRowIds, out List<int> outColumnIxs );

    bool IsCellForced( DocumentId inDocumentId, int inRowId, int inColumnIx );

    void ForceCell( DocumentId inDocumentId, int inRowId, int inColumnIx, Property inForcedProperty );

    void UnforceCell( DocumentId inDocumentId, int inRowId, int inColumnIx );
  }
}
