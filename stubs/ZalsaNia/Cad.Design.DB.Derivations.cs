// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Derivations.
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.DB.Parameters;

namespace ZalsaNia.Cad.Design.DB.Derivations
{
  public class DerivationOperation : Operation
  {
    public DerivationOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsMirroring { get; set; }

    public Document BaseDocument { get; set; }

    public bool InheritsName { get; set; }

    public bool InheritsDescription { get; set; }

    public bool InheritsCode { get; set; }

    public bool InheritsPartNumber { get; set; }

    public bool InheritsComplementaryPartNumber { get; set; }

    public bool InheritsManufacturer { get; set; }

    public bool InheritsManufacturerPartNumber { get; set; }

    public bool InheritsComment { get; set; }

    public bool InheritsParameters { get; set; }

    public bool InheritsPoints { get; set; }

    public bool InheritsAxes { get; set; }

    public bool InheritsPlanes { get; set; }

    public bool InheritsFrames { get; set; }

    public bool InheritsSketches { get; set; }

    public bool InheritsShapes { get; set; }

    public bool InheritsPublishings { get; set; }

    public bool InheritsFunctions { get; set; }

    public bool InheritsSymmetries { get; set; }

    public bool InheritsUnsectionabilities { get; set; }

    public bool InheritsRepresentations { get; set; }

    public bool InheritsSets { get; set; }

    public bool InheritsCameras { get; set; }

    /// <summary>
    /// Adds the inherited other system parameters to the list.
    /// </summary>
    public void GetInheritedOtherSystemParameters( ZalsaNia.Kernel.SX.Collections.Generic.List<ParameterEntity> ioParameters )
    {
      ioParameters.AddRange( inheritedOtherSystemParameters );
    }

    /// <summary>
    /// Replaces the inherited other system parameters with the list's.
    /// </summary>
    public void SetInheritedOtherSystemParameters( ZalsaNia.Kernel.SX.Collections.Generic.List<ParameterEntity> inParameters )
    {
      inheritedOtherSystemParameters = new System.Collections.Generic.List<ParameterEntity>( inParameters );
    }

    private System.Collections.Generic.List<ParameterEntity> inheritedOtherSystemParameters = new System.Collections.Generic.List<ParameterEntity>();
  }
}
