// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Configurations.
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Entities;

namespace ZalsaNia.Cad.Design.DB.Configurations
{
  public class ConfigurationEntity : Entity
  {
    public ConfigurationEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }

  public class ConfigurationsFolderEntity : Entity
  {
    public ConfigurationsFolderEntity( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
