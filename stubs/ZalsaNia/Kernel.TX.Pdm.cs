// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.TX.Pdm, its PDM client,
// which keeps the property definitions and the vault's objects in memory.
using System;
using System.Collections.Generic;
using ZalsaNia.Kernel.SX;

namespace ZalsaNia.Kernel.TX.Pdm
{
  /// <summary>
  /// A vault object that can own documents: a project or a folder.
  /// </summary>
  public interface INodeObject
  {
  }

  public interface IPdmPropertyDefinition
  {
    Gun Id { get; }
  }

  /// <summary>
  /// A PDM property definition: its domain and name.
  /// </summary>
  public class PdmPropertyDefinition : IPdmPropertyDefinition
  {
    public PdmPropertyDefinition( Gun inId )
    {
      Id = inId;
    }

    public Gun Id { get; }
  }

  public interface IPdmSequence : IDisposable
  {
    void Terminate();
  }

  public class PdmClient
  {
    /// <summary>
    /// The PDM property definitions, which the CAD program's side fills.
    /// </summary>
    public PdmPropertyDefinitionList PropertyDefinitions { get; } = new PdmPropertyDefinitionList();

    /// <summary>
    /// The vault's objects by id, which the CAD program's side fills.
    /// </summary>
    public Dictionary<object, object> Vault { get; } = new Dictionary<object, object>();

    public PdmPropertyDefinitionList GetPropertyDefinitions( PdmPropertyDefinitionVisibility inVisibility )
    {
      return PropertyDefinitions;
    }

    /// <summary>
    /// The vault object of that id, or null.
    /// </summary>
    public object SearchObjectInVault( object inId )
    {
      Vault.TryGetValue( inId, out object lObject );
      return lObject;
    }

    public IPdmSequence MakePdmSequence( string inName )
    {
      return new PdmSequence();
    }

    /// <summary>
    /// A sequence of PDM work: ended by <see cref="Terminate"/>, then disposed.
    /// </summary>
    private class PdmSequence : IPdmSequence
    {
      public void Terminate()
      {
      }

      public void Dispose()
      {
      }
    }
  }

  public static class PdmClientStore
  {
    /// <summary>
    /// Null until the CAD program's side sets a client.
    /// </summary>
    public static PdmClient CurrentPdmClient { get; set; }
  }

  public class PdmPropertyDefinitionList : List<IPdmPropertyDefinition>
  {
  }

  public enum PdmPropertyDefinitionVisibility
  {
    All
  }
}
