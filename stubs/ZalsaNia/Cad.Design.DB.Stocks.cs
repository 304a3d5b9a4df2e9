// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Stocks.
using System;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Derivations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Parameters;

namespace ZalsaNia.Cad.Design.DB.Stocks
{
  public class StockManagementOperation : Operation
  {
    public StockManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static StockManagementOperation GetManagement(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static StockManagementOperation GetOrCreateManagement(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public DerivationOperation DerivationOperation { get; set; }

    public bool IsStockLikeBase { get; set; }

    public NodeEntity DefinitionOccurrence { get; set; }

    public DesignDocument DefinitionDocument { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartText ManualName { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartText ManualDescription { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartText ManualPartNumber { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartText ManualMajorRevision { get; set; }

    public ZalsaNia.Kernel.DB.SmartObjects.SmartText ManualDimensions { get; set; }
  }

  public class StockParametersFolderEntity : Entity
  {
    public StockParametersFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static StockParametersFolderEntity GetFolder(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static ParameterEntity GetNameParameterEntity(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static ParameterEntity GetDescriptionParameterEntity(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static ParameterEntity GetPartNumberParameterEntity(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static ParameterEntity GetMajorRevisionParameterEntity(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static ParameterEntity GetDimensionsParameterEntity(DesignDocument inDocument)
    {
      throw new NotImplementedException();
    }
  }
}
