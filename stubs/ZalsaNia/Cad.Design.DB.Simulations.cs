// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.
using System.Linq;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Simulations
{
  public class SimulationEntity : Entity
  {
    public SimulationEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class SimulationsFolderEntity : Entity
  {
    public SimulationsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// The document's simulations folder, or null when it has none (or for no document).
    /// </summary>
    public static SimulationsFolderEntity GetFolder( AssemblyDocument inDocument )
    {
      return inDocument?.Elements.OfType<SimulationsFolderEntity>().FirstOrDefault();
    }

    /// <summary>
    /// The document's simulations folder, made when it has none.
    /// </summary>
    public static SimulationsFolderEntity GetOrCreateFolder( AssemblyDocument inDocument )
    {
      return GetFolder( inDocument ) ?? new SimulationsFolderEntity( inDocument, 0 );
    }

    public SimulationEntity CurrentSimulation { get; set; }
  }
}
