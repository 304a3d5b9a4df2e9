// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Forces.
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.TX.Units;

namespace ZalsaNia.Cad.Design.DB.Forces
{
  public class ForceDefinitionEntity : Entity
  {
    public ForceDefinitionEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public UnitType ActuatableType { get; set; }
  }

  public class ForcesFolderEntity : Entity
  {
    public ForcesFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
