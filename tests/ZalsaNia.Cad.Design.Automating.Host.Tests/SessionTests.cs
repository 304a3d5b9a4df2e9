/*
 * Checks that program.PartsBeforeStart is null while ZalsaNiaDesignHost.Parts answers part-kind
 * queries, and that a MakeMechanism call refused with UnauthorizedAccessException inside Modifying
 * leaves the assembly's IsMechanism false.
 */
using System;
using Xunit;
using ZalsaNia.Cad.Design.DB.Documents;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class SessionTests : CadTest
  {
    private readonly CadProgram program;

    public SessionTests( CadProgram inProgram )
    {
      program = inProgram;
    }

    [Fact]
    public void HostsAreMadeWhenTheApplicationStarts()
    {
      Assert.Null( program.PartsBeforeStart );
      Assert.True( ZalsaNiaDesignHost.Parts.IsPart( Id( new PartDocument() ) ) );
      Assert.False( ZalsaNiaDesignHost.Parts.IsPart( Id( new AssemblyDocument() ) ) );
    }

    [Fact]
    public void LicensedCallIsRefusedAndJournalsNothing()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      Modifying( () => AssertRefused<UnauthorizedAccessException>( () => ZalsaNiaDesignHost.Mechanisms.MakeMechanism( Id( lAssembly ), true, true, true ) ) );
      Assert.False( lAssembly.IsMechanism );
    }
  }
}
