// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.Automating.Host, what the
// hosts use to reach documents and elements, the modification state, the journal and the
// converters between client values and data base values.
using System;
using System.Collections.Generic;
using System.Linq;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Frames;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.DB.Elements;
using ZalsaNia.Kernel.TX.Documents;

namespace ZalsaNia.Kernel.Automating.Host
{
  /// <summary>
  /// The modification that a client starts and ends around the calls that change documents.
  /// </summary>
  public static class ApplicationHost
  {
    public static bool IsModifying { get; private set; }

    public static void StartModifying()
    {
      CheckNotModifying();
      IsModifying = true;
    }

    public static void EndModifying()
    {
      IsModifying = false;
    }

    public static void CheckModifying()
    {
      if ( !IsModifying )
      {
        throw new InvalidOperationException( "No modification is running." );
      }
    }

    public static void CheckNotModifying()
    {
      if ( IsModifying )
      {
        throw new InvalidOperationException( "A modification is running." );
      }
    }
  }

  public static class DocumentsHost
  {
    /// <summary>
    /// The document, or null for an empty or unknown id.
    /// </summary>
    public static Document FindDocument( DocumentId inDocumentId )
    {
      return Document.All.ElementAtOrDefault( inDocumentId.Number - 1 );
    }

    public static DocumentId MakeDocumentId( IDocument inDocument )
    {
      return inDocument == null ? DocumentId.Empty : new DocumentId( ( (Document) inDocument ).Number );
    }
  }

  public static class ElementsHost
  {
    /// <summary>
    /// The element; throws for an empty or unknown id.
    /// </summary>
    public static Element FindElement( ElementId inElementId )
    {
      return SearchElement( inElementId ) ?? throw new ArgumentException( "Unknown element: " + inElementId + "." );
    }

    /// <summary>
    /// The element, or null for an empty or unknown id.
    /// </summary>
    public static Element SearchElement( ElementId inElementId )
    {
      return DocumentsHost.FindDocument( new DocumentId( inElementId.DocumentNumber ) )?.Elements[ inElementId.Number ];
    }

    public static ElementId MakeElementId( Element inElement )
    {
      return inElement == null ? ElementId.Empty : new ElementId( inElement.OwnerDocument.Number, inElement.Number );
    }
  }

  /// <summary>
  /// The journal of automation calls, one readable line a call or argument.
  /// </summary>
  public static class Journaling
  {
    public static bool IsOn => ZalsaNia.Kernel.SX.Automating.IsOn;

    public static List<string> Lines { get; } = new List<string>();

    public static void WriteCall( string inHost, string inInterface, string inMethod )
    {
      Lines.Add( inHost + "." + inInterface + "." + inMethod );
    }

    public static void WriteArgument( string inName, object inValue )
    {
      Lines.Add( "  " + inName + " = " + ( inValue is System.Collections.IEnumerable lList && !( inValue is string ) ? "[" + string.Join( ", ", lList.Cast<object>() ) + "]" : inValue ) );
    }

    public static void WriteArgument( string inName, Type inType, object inValue )
    {
      WriteArgument( inName, inType.Name + "." + inValue );
    }
  }

  public static class PropertyConverter
  {
    public static Property ToAutomating( ZalsaNia.Kernel.TX.Properties.Property inValue )
    {
      return inValue == null ? null : new Property( inValue.Value );
    }

    public static ZalsaNia.Kernel.TX.Properties.Property FromAutomating( Property inValue )
    {
      return inValue == null ? null : new ZalsaNia.Kernel.TX.Properties.Property( inValue.Value );
    }
  }

  public static class SmartPoint3DConverter
  {
    public static SmartPoint3D ToAutomating( SmartPoint inValue )
    {
      return inValue == null ? null : new SmartPoint3D( inValue.X, inValue.Y, inValue.Z );
    }

    public static SmartPoint FromAutomating( SmartPoint3D inValue )
    {
      return inValue == null ? null : new SmartPoint( inValue.X, inValue.Y, inValue.Z );
    }
  }

  public static class SmartDirection3DConverter
  {
    public static SmartDirection3D ToAutomating( SmartDirection inValue )
    {
      return inValue == null ? null : new SmartDirection3D( inValue.X, inValue.Y, inValue.Z );
    }

    public static SmartDirection FromAutomating( SmartDirection3D inValue )
    {
      return inValue == null ? null : new SmartDirection( inValue.X, inValue.Y, inValue.Z );
    }
  }

  public static class SmartAxis3DConverter
  {
    public static SmartAxis3D ToAutomating( SmartAxis inValue )
    {
      return inValue == null ? null : new SmartAxis3D( SmartPoint3DConverter.ToAutomating( inValue.Origin ), SmartDirection3DConverter.ToAutomating( inValue.Direction ) );
    }

    public static SmartAxis FromAutomating( SmartAxis3D inValue )
    {
      return inValue == null ? null : new SmartAxis( SmartPoint3DConverter.FromAutomating( inValue.Origin ), SmartDirection3DConverter.FromAutomating( inValue.Direction ) );
    }
  }

  public static class SmartPlane3DConverter
  {
    public static SmartPlane3D ToAutomating( SmartPlane inValue )
    {
      return inValue == null ? null : new SmartPlane3D( SmartPoint3DConverter.ToAutomating( inValue.Origin ), SmartDirection3DConverter.ToAutomating( inValue.Direction ) );
    }

    public static SmartPlane FromAutomating( SmartPlane3D inValue )
    {
      return inValue == null ? null : new SmartPlane( SmartPoint3DConverter.FromAutomating( inValue.Origin ), SmartDirection3DConverter.FromAutomating( inValue.Direction ) );
    }
  }

  public static class SmartFrame3DConverter
  {
    public static SmartFrame3D ToAutomating( SmartFrame inValue )
    {
      return inValue == null ? null : new SmartFrame3D( SmartPoint3DConverter.ToAutomating( inValue.Origin ), SmartDirection3DConverter.ToAutomating( inValue.Direction ) );
    }

    public static SmartFrame FromAutomating( SmartFrame3D inValue )
    {
      return inValue == null ? null : new SmartFrame( SmartPoint3DConverter.FromAutomating( inValue.Origin ), SmartDirection3DConverter.FromAutomating( inValue.Direction ) );
    }
  }

  public static class SmartRealConverter
  {
    public static SmartReal ToAutomating( ZalsaNia.Kernel.DB.Parameters.SmartReal inValue )
    {
      return inValue == null ? null : new SmartReal( inValue.Value );
    }

    public static ZalsaNia.Kernel.DB.Parameters.SmartReal FromAutomating( SmartReal inValue, Document inDocument )
    {
      return inValue == null ? null : new ZalsaNia.Kernel.DB.Parameters.SmartReal( inValue.Value );
    }
  }

  public static class SmartIntegerConverter
  {
    public static ZalsaNia.Kernel.DB.SmartObjects.SmartInteger FromAutomating( SmartInteger inValue, AssemblyDocument inDocument )
    {
      return inValue == null ? null : new ZalsaNia.Kernel.DB.SmartObjects.SmartInteger( inValue.Value );
    }
  }

  public static class SmartTextConverter
  {
    public static SmartText ToAutomating( ZalsaNia.Kernel.DB.SmartObjects.SmartText inValue )
    {
      return inValue == null ? null : new SmartText( inValue.Value );
    }

    public static ZalsaNia.Kernel.DB.SmartObjects.SmartText FromAutomating( SmartText inValue, DesignDocument inDocument )
    {
      return inValue == null ? null : new ZalsaNia.Kernel.DB.SmartObjects.SmartText( inValue.Value );
    }
  }

  public static class SmartObjectConverter
  {
    public static SmartObject ToAutomating( ZalsaNia.Kernel.DB.SmartObjects.SmartObject inValue )
    {
      return inValue == null ? null : new SmartObject( inValue.Value );
    }

    public static ZalsaNia.Kernel.DB.SmartObjects.SmartObject FromAutomating( SmartObject inValue, AssemblyDocument inDocument )
    {
      return inValue == null ? null : new ZalsaNia.Kernel.DB.SmartObjects.SmartObject( inValue.Value );
    }
  }
}
