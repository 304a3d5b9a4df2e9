// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Elements.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Entities;
using ZalsaNia.Kernel.DB.Operations;

namespace ZalsaNia.Kernel.DB.Elements
{
  public class Element
  {
    /// <summary>
    /// Gives the element a fresh id in its document and files it in the document's elements.
    /// </summary>
    public Element( Document inDocument, int inFlags )
    {
      OwnerDocument = inDocument;
      if ( inDocument != null )
      {
        inDocument.Elements.Add( this );
      }
    }

    public Document OwnerDocument { get; }

    public int Number { get; internal set; }

    public string Name { get; set; }

    /// <summary>
    /// Takes the element out of its document, its folder and its management.
    /// </summary>
    public static void Delete( Element inElement )
    {
      inElement.OwnerDocument?.Elements.Remove( inElement );
      inElement.OwnerDocument?.LocalOperations.Remove( inElement as Operation );
      foreach ( Element lElement in inElement.OwnerDocument?.Elements ?? new ElementList() )
      {
        ( lElement as Entity )?.RemoveEntity( inElement as Entity );
      }
    }
  }

  /// <summary>
  /// The elements of a document, found by number and by name.
  /// </summary>
  public class ElementList : IEnumerable<Element>
  {
    public Element this[ int inNumber ] => items.Find( e => e.Number == inNumber );

    public Element this[ string inName ] => items.Find( e => e.Name == inName );

    internal void Add( Element inElement )
    {
      inElement.Number = ++lastNumber;
      items.Add( inElement );
    }

    internal void Remove( Element inElement )
    {
      items.Remove( inElement );
    }

    public IEnumerator<Element> GetEnumerator()
    {
      return items.ToArray().AsEnumerable().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private readonly List<Element> items = new List<Element>();

    private int lastNumber;
  }
}
