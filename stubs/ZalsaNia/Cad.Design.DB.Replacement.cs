// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Replacement.
using System;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Replacement
{
  public class DerivationCreation : Operation
  {
    public DerivationCreation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public static void MakePartDerivationAndReplacement(PartEntity inPart, bool inFlag, bool inUseDefaultTemplate, out DerivationCreation outDerivation, out DerivationReplacementOperation outReplacement, out PartDocument outDocument)
    {
      throw new NotImplementedException();
    }

    public static void MakeDerivationsAndReplacements(PartEntity inPart, bool inFlag, bool inUseDefaultTemplate, out DerivationCreation outPartDerivation, out DerivationReplacementOperation outPartReplacement, out PartDocument outPartDocument, out DerivationCreation outAssemblyDerivation, out DerivationReplacementOperation outAssemblyReplacement, out AssemblyDocument outAssemblyDocument)
    {
      throw new NotImplementedException();
    }
  }

  public class DerivationReplacementOperation : Operation
  {
    public DerivationReplacementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }
  }
}
