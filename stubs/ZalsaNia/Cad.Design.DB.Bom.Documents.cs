// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Bom.Documents.
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.DB.Bom;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Bom.Documents
{
  /// <summary>
  /// A bill of materials: made with its definition entity; its BOM entity, filed in the root
  /// entity, comes with its creation.
  /// </summary>
  public class BomDocument : Document
  {
    public BomDocument()
    {
      BomDefinitionEntity = new BomDefinitionEntity( this, 0 );
      RootEntity = new RootEntity( this, 0 );
    }

    public BomDefinitionEntity BomDefinitionEntity { get; }

    /// <summary>
    /// The BOM entity filed in the root entity, or null before a creation exists.
    /// </summary>
    public BomEntity BomEntity => RootEntity.Entities.OfType<BomEntity>().FirstOrDefault();

    public RootEntity RootEntity { get; }

    public System.Globalization.CultureInfo CurrentCulture { get; set; } = System.Globalization.CultureInfo.InvariantCulture;

    /// <summary>
    /// The creation of the BOM entity; when there is none, makes both (the creation is not yet
    /// created).
    /// </summary>
    public BomCreation MakeBomCreationIfNeeded()
    {
      if ( BomEntity != null )
      {
        return ( BomCreation )BomEntity.Parent;
      }
      BomCreation lCreation = new BomCreation( this, 0 );
      BomEntity lBom = new BomEntity( this, 0, BomDefinitionEntity );
      RootEntity.AddEntity( lBom );
      lCreation.ChildEntity = lBom;
      return lCreation;
    }

    public Operation DefinitionStageOperation { get; set; }
  }
}
