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
    public AssemblyDocument()
    {
      PartsFolderEntity = new PartsFolderEntity( this, 0 );
      ConfigurationsFolderEntity = new ConfigurationsFolderEntity( this, 0 );
      DesignConfigurationEntity = new ConfigurationEntity( this, 0 );
      ConfigurationsFolderEntity.AddEntity( DesignConfigurationEntity );
    }

    public InstanceMaker MakeInstanceMaker(SmartFamily inFamily, SmartCode inCode, InstanceDriverValueList inDriverValues, bool inFlag1, bool inFlag2, out DesignDocument outDocument)
    {
      throw new NotImplementedException();
    }

    public RepresentationEntity ChooseDefaultDefinitionRepresentation(DesignDocument inDefinition)
    {
      return inDefinition.DetailedRepresentationEntity;
    }

    /// <summary>
    /// Creates and files the inclusion, and makes its occurrence of the definition in the parts
    /// folder: a part occurrence for a part, an assembly occurrence for an assembly.
    /// </summary>
    public InclusionOperation MakeMechanicalDocumentInclusion(DesignDocument inDefinition, InstanceMaker inMaker, RepresentationEntity inRepresentation, bool inIsRigid, ConfigurationEntity inConfiguration, string inName)
    {
      InclusionOperation lInclusion = new InclusionOperation( this, 0 ) { InstanceMaker = inMaker };
      NodeEntity lOccurrence;
      if ( inDefinition is PartDocument )
      {
        lOccurrence = new PartEntity( this, 0 );
      }
      else
      {
        lOccurrence = new AssemblyEntity( this, 0 );
      }
      lOccurrence.Name = inName;
      lOccurrence.OccurrenceInfo = new OccurrenceInfo { DefinitionDocument = inDefinition };
      lInclusion.ChildEntity = lOccurrence;
      lInclusion.Create();
      PartsFolderEntity.AddEntity( lOccurrence );
      return lInclusion;
    }

    /// <summary>
    /// With automatically-fills-representations, adds the occurrence to the assembly's
    /// representations.
    /// </summary>
    public void PositionInclusion(InclusionOperation inInclusion, ConstrainedPositioningOperation inPositioning, bool inAutomaticallyFillsRepresentations, FixedAddingMode inFixedMode, int inIndex, RigidGroupDefinitionEntity inRigidGroup)
    {
      if ( inAutomaticallyFillsRepresentations )
      {
        foreach ( Entity lRepresentation in RepresentationsFolderEntity.Entities )
        {
          ( lRepresentation as RepresentationEntity )?.AddRepresentationConstituent( inInclusion.Occurrence );
        }
      }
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

    public bool IsMechanism => MechanismStageOperation != null;

    /// <summary>
    /// Once: makes the rigid groups folder with the ground rigid group, the joints and forces
    /// folders, the rigid group and joint managements and the mechanism stage.
    /// </summary>
    public void MakeMechanism(bool inRigidGroups, bool inJoints, bool inForces)
    {
      if ( IsMechanism )
      {
        return;
      }
      RigidGroupsFolderEntity = new RigidGroupsFolderEntity( this, 0 );
      GroundRigidGroupEntity = new RigidGroupDefinitionEntity( this, 0 );
      RigidGroupsFolderEntity.AddEntity( GroundRigidGroupEntity );
      JointsFolderEntity = new JointsFolderEntity( this, 0 );
      ForcesFolderEntity = new ForcesFolderEntity( this, 0 );
      RigidGroupsManagementOperation = new RigidGroupsManagementOperation( this, 0 ) { ChildEntity = RigidGroupsFolderEntity };
      RigidGroupsManagementOperation.Create();
      JointsManagementOperation = new JointsManagementOperation( this, 0 ) { ChildEntity = JointsFolderEntity };
      JointsManagementOperation.Create();
      MechanismStageOperation = new Operation( this, 0 );
      MechanismStageOperation.Create();
    }

    /// <summary>
    /// Deletes what <see cref="MakeMechanism"/> made, with the folders' contents; nothing on a
    /// plain assembly.
    /// </summary>
    public void MakeNotMechanism()
    {
      if ( !IsMechanism )
      {
        return;
      }
      foreach ( Entity lFolder in new Entity[] { RigidGroupsFolderEntity, JointsFolderEntity, ForcesFolderEntity } )
      {
        foreach ( Entity lEntity in lFolder.DeepEntities )
        {
          ZalsaNia.Kernel.DB.Elements.Element.Delete( lEntity );
        }
        ZalsaNia.Kernel.DB.Elements.Element.Delete( lFolder );
      }
      ZalsaNia.Kernel.DB.Elements.Element.Delete( RigidGroupsManagementOperation );
      ZalsaNia.Kernel.DB.Elements.Element.Delete( JointsManagementOperation );
      ZalsaNia.Kernel.DB.Elements.Element.Delete( MechanismStageOperation );
      RigidGroupsFolderEntity = null;
      GroundRigidGroupEntity = null;
      JointsFolderEntity = null;
      ForcesFolderEntity = null;
      RigidGroupsManagementOperation = null;
      JointsManagementOperation = null;
      MechanismStageOperation = null;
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

  /// <summary>
  /// A part or an assembly: made with a detailed and a design representation, the detailed one
  /// current.
  /// </summary>
  public class DesignDocument : Document
  {
    public DesignDocument()
    {
      RepresentationsFolderEntity = new RepresentationsFolderEntity( this, 0 );
      DetailedRepresentationEntity = new RepresentationEntity( this, 0 );
      DesignRepresentationEntity = new RepresentationEntity( this, 0 );
      RepresentationsFolderEntity.AddEntity( DetailedRepresentationEntity );
      RepresentationsFolderEntity.AddEntity( DesignRepresentationEntity );
      DetailedRepresentationEntity.IsCurrent = true;
    }

    public DerivationOperation DerivationOperation { get; set; }

    public RepresentationsFolderEntity RepresentationsFolderEntity { get; set; }

    public RepresentationEntity CurrentRepresentationEntity { get; internal set; }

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
