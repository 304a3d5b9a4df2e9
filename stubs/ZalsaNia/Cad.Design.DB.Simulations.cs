// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Simulations.
using System;
using System.Collections.Generic;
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

    public static SimulationsFolderEntity GetFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public static SimulationsFolderEntity GetOrCreateFolder(AssemblyDocument inDocument)
    {
      throw new NotImplementedException();
    }

    public IEnumerable<Entity> DeepEntities { get; set; }

    public SimulationEntity CurrentSimulation { get; set; }
  }
}
