// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Stocks.
using System.Linq;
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

    /// <summary>
    /// The document's stock management, or null.
    /// </summary>
    public static StockManagementOperation GetManagement( DesignDocument inDocument )
    {
      return inDocument.LocalOperations.OfType<StockManagementOperation>().FirstOrDefault();
    }

    /// <summary>
    /// The document's stock management; made and filed with the stock parameters folder and its
    /// five parameters when there is none.
    /// </summary>
    public static StockManagementOperation GetOrCreateManagement( DesignDocument inDocument )
    {
      StockManagementOperation lManagement = GetManagement( inDocument );
      if ( lManagement == null )
      {
        lManagement = new StockManagementOperation( inDocument, 0 );
        lManagement.Create();
        StockParametersFolderEntity lFolder = new StockParametersFolderEntity( inDocument, 0 );
        foreach ( string lName in StockParametersFolderEntity.ParameterNames )
        {
          lFolder.AddEntity( new ParameterEntity( inDocument, 0 ) { Name = lName } );
        }
      }
      return lManagement;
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

    /// <summary>
    /// The names of the five stock parameters, in the folder's order.
    /// </summary>
    internal static readonly string[] ParameterNames = { "StockName", "StockDescription", "StockPartNumber", "StockMajorRevision", "StockDimensions" };

    /// <summary>
    /// The document's stock parameters folder, or null.
    /// </summary>
    public static StockParametersFolderEntity GetFolder( DesignDocument inDocument )
    {
      return inDocument.Elements.OfType<StockParametersFolderEntity>().FirstOrDefault();
    }

    /// <summary>
    /// The folder's parameter of that name, or null without a folder.
    /// </summary>
    private static ParameterEntity GetParameterEntity( DesignDocument inDocument, string inName )
    {
      return GetFolder( inDocument )?.Entities.FirstOrDefault( e => e.Name == inName ) as ParameterEntity;
    }

    public static ParameterEntity GetNameParameterEntity( DesignDocument inDocument )
    {
      return GetParameterEntity( inDocument, "StockName" );
    }

    public static ParameterEntity GetDescriptionParameterEntity( DesignDocument inDocument )
    {
      return GetParameterEntity( inDocument, "StockDescription" );
    }

    public static ParameterEntity GetPartNumberParameterEntity( DesignDocument inDocument )
    {
      return GetParameterEntity( inDocument, "StockPartNumber" );
    }

    public static ParameterEntity GetMajorRevisionParameterEntity( DesignDocument inDocument )
    {
      return GetParameterEntity( inDocument, "StockMajorRevision" );
    }

    public static ParameterEntity GetDimensionsParameterEntity( DesignDocument inDocument )
    {
      return GetParameterEntity( inDocument, "StockDimensions" );
    }
  }
}
