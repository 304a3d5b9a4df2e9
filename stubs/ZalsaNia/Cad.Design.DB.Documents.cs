// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Documents.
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

    /// <summary>
    /// An instance maker keeping the family, code and driver values; gives out the family's
    /// instance document.
    /// </summary>
    public InstanceMaker MakeInstanceMaker( SmartFamily inFamily, SmartCode inCode, InstanceDriverValueList inDriverValues, bool inFlag1, bool inFlag2, out DesignDocument outDocument )
    {
      InstanceMaker lMaker = new InstanceMaker { SmartFamily = inFamily, SmartCode = inCode, DriverValues = inDriverValues };
      outDocument = lMaker.MakePublicOrPrivateInstanceDocument( false, this ) as DesignDocument;
      return lMaker;
    }

    public RepresentationEntity ChooseDefaultDefinitionRepresentation( DesignDocument inDefinition )
    {
      return inDefinition.DetailedRepresentationEntity;
    }

    /// <summary>
    /// Creates and files the inclusion, and makes its occurrence of the definition in the parts
    /// folder: a part occurrence for a part, an assembly occurrence for an assembly.
    /// </summary>
    public InclusionOperation MakeMechanicalDocumentInclusion( DesignDocument inDefinition, InstanceMaker inMaker, RepresentationEntity inRepresentation, bool inIsRigid, ConfigurationEntity inConfiguration, string inName )
    {
      InclusionOperation lInclusion = new InclusionOperation( this, 0 ) { InstanceMaker = inMaker };
      NodeEntity lOccurrence;
      if ( inDefinition is PartDocument )
      {
        lOccurrence = new PartEntity( this, 0 ) { IsDefinitionOccurrence = true };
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
    public void PositionInclusion( InclusionOperation inInclusion, ConstrainedPositioningOperation inPositioning, bool inAutomaticallyFillsRepresentations, FixedAddingMode inFixedMode, int inIndex, RigidGroupDefinitionEntity inRigidGroup )
    {
      if ( inAutomaticallyFillsRepresentations )
      {
        foreach ( Entity lRepresentation in RepresentationsFolderEntity.Entities )
        {
          ( lRepresentation as RepresentationEntity )?.AddRepresentationConstituent( inInclusion.Occurrence );
        }
      }
    }

    public void InheritMechanism( AssemblyEntity inOccurrence, bool inRigidGroups, bool inJoints, bool inForces, bool inFlag )
    {
    }

    public PartsFolderEntity PartsFolderEntity { get; set; }

    public DesignDocument MakeMirroredAssembly( INodeObject inOwner, bool inUseDefaultTemplate )
    {
      return MakeDerivation( new AssemblyDocument(), inOwner, true );
    }

    public DesignDocument MakeDerivedAssembly( INodeObject inOwner, bool inUseDefaultTemplate )
    {
      return MakeDerivation( new AssemblyDocument(), inOwner, false );
    }

    public bool IsMechanism => MechanismStageOperation != null;

    /// <summary>
    /// Once: makes the rigid groups folder with the ground rigid group, the joints and forces
    /// folders, the rigid group and joint managements and the mechanism stage.
    /// </summary>
    public void MakeMechanism( bool inRigidGroups, bool inJoints, bool inForces )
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

    /// <summary>
    /// The simplified representation; the first call makes it and files it in the representations
    /// folder.
    /// </summary>
    public RepresentationEntity FindOrCreateSimplifiedRepresentation()
    {
      if ( SimplifiedRepresentationEntity == null )
      {
        SimplifiedRepresentationEntity = new RepresentationEntity( this, 0 );
        RepresentationsFolderEntity.AddEntity( SimplifiedRepresentationEntity );
      }
      return SimplifiedRepresentationEntity;
    }

    /// <summary>
    /// The PDM object (a project or a folder) that owns the document.
    /// </summary>
    public INodeObject Owner { get; set; }

    /// <summary>
    /// The document that the CAD program's side records as this one's symmetrical counterpart.
    /// </summary>
    public DesignDocument SymmetricalDocument { get; set; }

    public DesignDocument SearchSymmetricalDocument()
    {
      return SymmetricalDocument;
    }

    /// <summary>
    /// The mirrored document made from this one, or null.
    /// </summary>
    public DesignDocument SearchMirrorDocument()
    {
      foreach ( Document lDocument in All )
      {
        DerivationOperation lDerivation = ( lDocument as DesignDocument )?.DerivationOperation;
        if ( lDerivation != null && lDerivation.IsMirroring && lDerivation.BaseDocument == this )
        {
          return (DesignDocument) lDocument;
        }
      }
      return null;
    }

    /// <summary>
    /// Gives the new document its owner and a created derivation operation whose base is this
    /// document, mirroring or not.
    /// </summary>
    protected DesignDocument MakeDerivation( DesignDocument inDocument, INodeObject inOwner, bool inIsMirroring )
    {
      inDocument.Owner = inOwner;
      inDocument.DerivationOperation = new DerivationOperation( inDocument, 0 ) { BaseDocument = this, IsMirroring = inIsMirroring };
      inDocument.DerivationOperation.Create();
      return inDocument;
    }

    public void MoveSynchronizedStopOperation( Operation inOperation, bool inFlag )
    {
    }

    public void ResetSynchronizedStopOperation()
    {
    }
  }

  /// <summary>
  /// A part: made with its material management, its box management and the box and cylinder
  /// entities; the cylinder management comes with the first managed cylinder.
  /// </summary>
  public class PartDocument : DesignDocument
  {
    public PartDocument()
    {
      MaterialManagementOperation = new MaterialManagementOperation( this, 0 );
      MaterialManagementOperation.Create();
      EnclosingBoxManagementOperation = new PartEnclosingBoxManagementOperation( this, 0 );
      EnclosingBoxManagementOperation.Create();
      EnclosingBoxFrameEntity = new Entity( this, 0 );
      EnclosingBoxXSizeParameterEntity = new ZalsaNia.Kernel.DB.Parameters.ParameterEntity( this, 0 );
      EnclosingBoxYSizeParameterEntity = new ZalsaNia.Kernel.DB.Parameters.ParameterEntity( this, 0 );
      EnclosingBoxZSizeParameterEntity = new ZalsaNia.Kernel.DB.Parameters.ParameterEntity( this, 0 );
      EnclosingCylinderAxisEntity = new Entity( this, 0 );
      EnclosingCylinderCenterPointEntity = new Entity( this, 0 );
      EnclosingCylinderDiameterParameterEntity = new ZalsaNia.Kernel.DB.Parameters.ParameterEntity( this, 0 );
      EnclosingCylinderLengthParameterEntity = new ZalsaNia.Kernel.DB.Parameters.ParameterEntity( this, 0 );
    }

    public MaterialManagementOperation MaterialManagementOperation { get; }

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

    /// <summary>
    /// The cylinder management, made and filed the first time.
    /// </summary>
    public PartEnclosingCylinderManagementOperation GetOrCreateEnclosingCylinderManagementOperation()
    {
      if ( EnclosingCylinderManagementOperation == null )
      {
        EnclosingCylinderManagementOperation = new PartEnclosingCylinderManagementOperation( this, 0 );
        EnclosingCylinderManagementOperation.Create();
      }
      return EnclosingCylinderManagementOperation;
    }

    public DesignDocument MakeMirroredPart( INodeObject inOwner, bool inUseDefaultTemplate )
    {
      return MakeDerivation( new PartDocument(), inOwner, true );
    }

    /// <summary>
    /// The derived part takes this part's material, coating and finishing, flagged derived.
    /// </summary>
    public DesignDocument MakeDerivedPart( INodeObject inOwner, bool inUseDefaultTemplate )
    {
      PartDocument lPart = (PartDocument) MakeDerivation( new PartDocument(), inOwner, false );
      MaterialManagementOperation lMaterials = lPart.MaterialManagementOperation;
      lMaterials.MaterialDocument = MaterialManagementOperation.MaterialDocument;
      lMaterials.CoatingDocument = MaterialManagementOperation.CoatingDocument;
      lMaterials.FinishingDocument = MaterialManagementOperation.FinishingDocument;
      lMaterials.IsMaterialDerived = true;
      lMaterials.IsCoatingDerived = true;
      lMaterials.IsFinishingDerived = true;
      return lPart;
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
