// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Documents.
using System.Collections.Generic;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.DB.Operations;
using ZalsaNia.Kernel.TX.Documents;

namespace ZalsaNia.Kernel.DB.Documents
{
  /// <summary>
  /// A document of the CAD program; constructing one registers it.
  /// </summary>
  public class Document : IDocument
  {
    public Document()
    {
      All.Add( this );
      Number = All.Count;
    }

    /// <summary>
    /// The registered documents; a document's number is its place here, from 1.
    /// </summary>
    public static List<Document> All { get; } = new List<Document>();

    public int Number { get; }

    public string Name { get; set; }

    public ElementList Elements { get; } = new ElementList();

    public List<Operation> LocalOperations { get; } = new List<Operation>();
  }
}
