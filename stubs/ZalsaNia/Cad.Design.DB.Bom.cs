// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Bom.
using System;
using System.Collections.Generic;
using ZalsaNia.Cad.Design.DB.Bom.Documents;
using ZalsaNia.Cad.Design.DB.Representations;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Sets;
using ZalsaNia.Kernel.SX;
using ZalsaNia.Kernel.SX.Collections;
using ZalsaNia.Kernel.TX.Properties;

namespace ZalsaNia.Cad.Design.DB.Bom
{
  public class BomColumnDescriptor
  {
    public string ColumnTitleToDisplay { get; set; }

    public bool IsVisible { get; set; }

    public Gun PropertyId { get; set; }

    public string ForcedColumnTitle { get; set; }
  }

  public class BomColumnDescriptorList : System.Collections.Generic.List<BomColumnDescriptor>
  {

  }

  public class BomCreation : Operation
  {
    public BomCreation(BomDocument inDocument, int inFlags) : base( inDocument, inFlags )
    {
    }

    public bool IsRenamable { get; set; }

    public bool IsDeletable { get; set; }

    public RepresentationEntity SourceRepresentation { get; set; }

    public BomDefinitionEntity BomDefinitionEntity { get; set; }

    public bool IsCreated { get; set; }

    public Entity ChildEntity { get; set; }

    public void Create()
    {
      throw new NotImplementedException();
    }

    public void Create(Operation inStage)
    {
      throw new NotImplementedException();
    }

    public IEnumerable<SetDefinitionEntity> Sets { get; set; }

    public void SetSets(ZalsaNia.Kernel.SX.Collections.Generic.List<SetDefinitionEntity> inSets)
    {
      throw new NotImplementedException();
    }
  }

  public class BomDefinitionEntity : Entity
  {
    public BomDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public BomColumnDescriptorList ColumnDefinitions { get; set; }

    public bool GroupsItemsByProperties { get; set; }

    public void NotifyModifying(bool inFlag)
    {
      throw new NotImplementedException();
    }

    public BomColumnDescriptor SearchColumnDescriptor(Gun inPropertyId)
    {
      throw new NotImplementedException();
    }
  }

  public class BomEntity : Entity
  {
    public BomEntity(BomDocument inDocument, int inFlags, BomDefinitionEntity inDefinition) : base( inDocument, inFlags )
    {
    }

    public string Name { get; set; }

    public Element Parent { get; set; }

    public int RootGroupId { get; set; }

    public string GetGroupStringToDisplay(int inGroupId, BomColumnDescriptor inColumn, System.Globalization.CultureInfo inCulture)
    {
      throw new NotImplementedException();
    }

    public IntList GetGroupChildGroupIds(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public bool IsGroupActive(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public void ActiveGroup(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public void DeactivateGroup(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public PropertyList GetGroupPropertiesToDisplay(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public ZalsaNia.Kernel.SX.Collections.Generic.List<IBomNodeEntity> GetGroupNodeEntities(int inGroupId)
    {
      throw new NotImplementedException();
    }

    public void GetDeepGroupIds(int inGroupId, IntList ioGroupIds)
    {
      throw new NotImplementedException();
    }

    public bool GetForcedValues(int inGroupId, out ZalsaNia.Kernel.SX.Collections.Generic.List<ZalsaNia.Kernel.SX.Collections.Generic.Pair<Gun, Property>> outValues)
    {
      throw new NotImplementedException();
    }

    public bool GetForcedValue(int inGroupId, Gun inPropertyId, out Property outValue)
    {
      throw new NotImplementedException();
    }

    public void SetForcedValue(int inGroupId, Gun inPropertyId, Property inValue)
    {
      throw new NotImplementedException();
    }

    public void RemoveForcedValue(int inGroupId, Gun inPropertyId)
    {
      throw new NotImplementedException();
    }
  }

  public interface IBomNodeEntity
  {
    Entity Entity { get; }
  }
}
