// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.DB.Analysis.
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Frames;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Cad.Design.DB.Analysis
{
  public class PartEnclosingBoxManagementOperation : Operation
  {
    public PartEnclosingBoxManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsBoxManaged { get; set; }

    /// <summary>
    /// Automatic unless a manual box frame is stored.
    /// </summary>
    public bool IsBoxAutomatic => ManualBoxFrame == null;

    public SmartFrame AlignmentBoxFrame { get; set; }

    public SmartFrame ManualBoxFrame { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ManualBoxXSize { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ManualBoxYSize { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ManualBoxZSize { get; set; }
  }

  public class PartEnclosingCylinderManagementOperation : Operation
  {
    public PartEnclosingCylinderManagementOperation( ZalsaNia.Kernel.DB.Documents.Document inDocument, int inFlags )
      : base( inDocument, inFlags )
    {
    }

    public bool IsManaged { get; set; }

    /// <summary>
    /// Automatic unless a manual centre is stored.
    /// </summary>
    public bool IsAutomatic => ManualCenter == null;

    public SmartAxis ManualAxis { get; set; }

    public SmartPoint ManualCenter { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ManualDiameter { get; set; }

    public ZalsaNia.Kernel.DB.Parameters.SmartReal ManualLength { get; set; }
  }
}
