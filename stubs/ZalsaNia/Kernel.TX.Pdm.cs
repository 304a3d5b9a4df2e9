// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.TX.Pdm.
using System;
using ZalsaNia.Kernel.SX;

namespace ZalsaNia.Kernel.TX.Pdm
{
  public interface INodeObject
  {
  }

  public interface IPdmPropertyDefinition
  {
    Gun Id { get; }
  }

  public interface IPdmSequence : IDisposable
  {
    void Terminate();
  }

  public class PdmClient
  {
    public PdmPropertyDefinitionList GetPropertyDefinitions(PdmPropertyDefinitionVisibility inVisibility)
    {
      throw new NotImplementedException();
    }

    public object SearchObjectInVault(object inId)
    {
      throw new NotImplementedException();
    }

    public IPdmSequence MakePdmSequence(string inName)
    {
      throw new NotImplementedException();
    }
  }

  public static class PdmClientStore
  {
    public static PdmClient CurrentPdmClient { get; set; }
  }

  public class PdmPropertyDefinitionList : System.Collections.Generic.List<IPdmPropertyDefinition>
  {

  }

  public enum PdmPropertyDefinitionVisibility
  {
    All
  }
}
