using System;
using System.Linq;
using Xunit;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.Automating.Host;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Inclusion;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Kernel.DB.Families;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  /// <summary>
  /// Does the CAD program's part once for the whole run: loads the plug-in, then starts the
  /// application.
  /// </summary>
  public class CadProgram
  {
    public CadProgram()
    {
      Session.Start();
      PartsBeforeStart = ZalsaNiaDesignHost.Parts;
      Kernel.WX.Application.Start();
    }

    public IParts PartsBeforeStart { get; }
  }

  [CollectionDefinition( "Cad" )]
  public class CadCollection : ICollectionFixture<CadProgram>
  {
  }

  /// <summary>
  /// Base of every test class: ids of the documents it makes, and a modification around a call.
  /// </summary>
  [Collection( "Cad" )]
  public abstract class CadTest : IDisposable
  {
    protected CadTest()
    {
      ApplicationHost.EndModifying();
      Journaling.Lines.Clear();
    }

    public void Dispose()
    {
      ApplicationHost.EndModifying();
    }

    protected static DocumentId Id( Kernel.TX.Documents.IDocument inDocument ) => DocumentsHost.MakeDocumentId( inDocument );

    protected static ElementId Id( Kernel.DB.Elements.Element inElement ) => ElementsHost.MakeElementId( inElement );

    /// <summary>
    /// Includes the definition in the assembly as the CAD program does, filling its representations.
    /// </summary>
    protected static InclusionOperation Include( AssemblyDocument inAssembly, DesignDocument inDefinition, InstanceMaker inMaker, string inName )
    {
      InclusionOperation lInclusion = inAssembly.MakeMechanicalDocumentInclusion( inDefinition, inMaker, null, false, null, inName );
      inAssembly.PositionInclusion( lInclusion, null, true, FixedAddingMode.None, -1, null );
      return lInclusion;
    }

    protected static void Modifying( Action inAction )
    {
      ApplicationHost.StartModifying();
      try
      {
        inAction();
      }
      finally
      {
        ApplicationHost.EndModifying();
      }
    }

    /// <summary>
    /// The call is refused and journals nothing.
    /// </summary>
    protected static void AssertRefused<TException>( Action inAction ) where TException : Exception
    {
      int lLines = Journaling.Lines.Count;
      Assert.Throws<TException>( inAction );
      Assert.Equal( lLines, Journaling.Lines.Count );
    }
  }
}
