// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Documents.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Analysis;
using ZalsaNia.Cad.Design.DB.Configurations;
using ZalsaNia.Cad.Design.DB.Derivations;
using ZalsaNia.Cad.Design.DB.Forces;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.Materials;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Families;
using ZalsaNia.Kernel.DB.Families.Drivers;
using ZalsaNia.Kernel.DB.Families.Parameters;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.TX.Pdm;

namespace ZalsaNia.Cad.Design.DB.Documents
{
  public class AssemblyDocument : DesignDocument
  {
    public InstanceMaker MakeInstanceMaker(SmartFamily inFamily, SmartCode inCode, InstanceDriverValueList inDriverValues, bool inFlag1, bool inFlag2, out DesignDocument outDocument)
    {
      throw new NotImplementedException();
    }

    public RepresentationEntity ChooseDefaultDefinitionRepresentation(DesignDocument inDefinition)
    {
      throw new NotImplementedException();
    }

    public InclusionOperation MakeMechanicalDocumentInclusion(DesignDocument inDefinition, InstanceMaker inMaker, RepresentationEntity inRepresentation, bool inIsRigid, ConfigurationEntity inConfiguration, string inName)
    {
      throw new NotImplementedException();
    }

    public void PositionInclusion(InclusionOperation inInclusion, ConstrainedPositioningOperation inPositioning, bool inAutomaticallyFillsRepresentations, FixedAddingMode inFixedMode, int inIndex, RigidGroupDefinitionEntity inRigidGroup)
    {
      throw new NotImplementedException();
    }

    public void InheritMechanism(AssemblyEntity inOccurrence, bool inRigidGroups, bool inJoints, bool inForces, bool inFlag)
    {
      throw new NotImplementedException();
    }

    public PartsFolderEntity PartsFolderEntity { get; set; }

    public DesignDocument MakeMirroredAssembly(INodeObject inOwner, bool inUseDefaultTemplate)
    {
      throw new NotImplementedException();
    }

    public DesignDocument MakeDerivedAssembly(INodeObject inOwner, bool inUseDefaultTemplate)
    {
      throw new NotImplementedException();
    }

    public bool IsMechanism { get; set; }

    public void MakeMechanism(bool inRigidGroups, bool inJoints, bool inForces)
    {
      throw new NotImplementedException();
    }

    public void MakeNotMechanism()
    {
      throw new NotImplementedException();
    }

    public RigidGroupsFolderEntity RigidGroupsFolderEntity { get; set; }

    public Entity GroundRigidGroupEntity { get; set; }

    public RigidGroupsManagementOperation RigidGroupsManagementOperation { get; set; }

    public JointsFolderEntity JointsFolderEntity { get; set; }

    public JointsManagementOperation JointsManagementOperation { get; set; }

    public ForcesFolderEntity ForcesFolderEntity { get; set; }

    public ConfigurationsFolderEntity ConfigurationsFolderEntity { get; set; }

    public Entity DesignConfigurationEntity { get; set; }

    public Operation MechanismStageOperation { get; set; }
  }

  public class DesignDocument : Document
  {
    public DerivationOperation DerivationOperation { get; set; }

    public RepresentationsFolderEntity RepresentationsFolderEntity { get; set; }

    public RepresentationEntity CurrentRepresentationEntity { get; set; }

    public RepresentationEntity DetailedRepresentationEntity { get; set; }

    public RepresentationEntity DesignRepresentationEntity { get; set; }

    public RepresentationEntity SimplifiedRepresentationEntity { get; set; }

    public RepresentationEntity FindOrCreateSimplifiedRepresentation()
    {
      throw new NotImplementedException();
    }

    public DesignDocument SearchSymmetricalDocument()
    {
      throw new NotImplementedException();
    }

    public DesignDocument SearchMirrorDocument()
    {
      throw new NotImplementedException();
    }

    public void MoveSynchronizedStopOperation(Operation inOperation, bool inFlag)
    {
      throw new NotImplementedException();
    }

    public void ResetSynchronizedStopOperation()
    {
      throw new NotImplementedException();
    }
  }

  public class PartDocument : DesignDocument
  {
    public MaterialManagementOperation MaterialManagementOperation { get; set; }

    public PartEnclosingBoxManagementOperation EnclosingBoxManagementOperation { get; set; }

    public Entity EnclosingBoxFrameEntity { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.ParameterEntity EnclosingBoxXSizeParameterEntity { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.ParameterEntity EnclosingBoxYSizeParameterEntity { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.ParameterEntity EnclosingBoxZSizeParameterEntity { get; set; }

    public PartEnclosingCylinderManagementOperation EnclosingCylinderManagementOperation { get; set; }

    public Entity EnclosingCylinderAxisEntity { get; set; }

    public Entity EnclosingCylinderCenterPointEntity { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.ParameterEntity EnclosingCylinderDiameterParameterEntity { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.ParameterEntity EnclosingCylinderLengthParameterEntity { get; set; }

    public PartEnclosingCylinderManagementOperation GetOrCreateEnclosingCylinderManagementOperation()
    {
      throw new NotImplementedException();
    }

    public DesignDocument MakeMirroredPart(INodeObject inOwner, bool inUseDefaultTemplate)
    {
      throw new NotImplementedException();
    }

    public DesignDocument MakeDerivedPart(INodeObject inOwner, bool inUseDefaultTemplate)
    {
      throw new NotImplementedException();
    }
  }

  public class PartsFolderEntity : Entity
  {
    public PartsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
