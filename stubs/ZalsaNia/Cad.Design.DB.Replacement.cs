// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Replacement.
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Derivations;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Replacement
{
  public class DerivationCreation : Operation
  {
    public DerivationCreation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    /// <summary>
    /// Makes a part document derived from the occurrence's definition and puts it in place of the
    /// definition for that occurrence; both operations are filed in the occurrence's document.
    /// </summary>
    public static void MakePartDerivationAndReplacement( PartEntity inPart, bool inFlag, bool inUseDefaultTemplate, out DerivationCreation outDerivation, out DerivationReplacementOperation outReplacement, out PartDocument outDocument )
    {
      outDocument = new PartDocument();
      outDocument.DerivationOperation = new DerivationOperation( outDocument, 0 ) { BaseDocument = inPart.OccurrenceInfo.DefinitionDocument };
      inPart.OccurrenceInfo = new OccurrenceInfo { DefinitionDocument = outDocument };
      outDerivation = new DerivationCreation( inPart.Document, 0 );
      outDerivation.Create();
      outReplacement = new DerivationReplacementOperation( inPart.Document, 0 );
      outReplacement.Create();
    }

    /// <summary>
    /// Derives the part as <see cref="MakePartDerivationAndReplacement"/> does, and derives the
    /// occurrence's assembly as well.
    /// </summary>
    public static void MakeDerivationsAndReplacements( PartEntity inPart, bool inFlag, bool inUseDefaultTemplate, out DerivationCreation outPartDerivation, out DerivationReplacementOperation outPartReplacement, out PartDocument outPartDocument, out DerivationCreation outAssemblyDerivation, out DerivationReplacementOperation outAssemblyReplacement, out AssemblyDocument outAssemblyDocument )
    {
      MakePartDerivationAndReplacement( inPart, inFlag, inUseDefaultTemplate, out outPartDerivation, out outPartReplacement, out outPartDocument );
      outAssemblyDocument = new AssemblyDocument();
      outAssemblyDocument.DerivationOperation = new DerivationOperation( outAssemblyDocument, 0 ) { BaseDocument = inPart.Document };
      outAssemblyDerivation = new DerivationCreation( inPart.Document, 0 );
      outAssemblyDerivation.Create();
      outAssemblyReplacement = new DerivationReplacementOperation( inPart.Document, 0 );
      outAssemblyReplacement.Create();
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
