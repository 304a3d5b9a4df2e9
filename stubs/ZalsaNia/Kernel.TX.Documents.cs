// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.TX.Documents.

namespace ZalsaNia.Kernel.TX.Documents
{
  public interface IDocument
  {
  }

  public enum TXProductModule
  {
    Design
  }
}
