// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.Automating, the values that
// automation clients pass to the hosts.
namespace ZalsaNia.Kernel.Automating
{
  /// <summary>
  /// Names a registered document by its number; 0 is empty.
  /// </summary>
  public struct DocumentId
  {
    public DocumentId( int inNumber )
    {
      Number = inNumber;
    }

    public int Number { get; }

    public static DocumentId Empty => new DocumentId();

    public bool IsEmpty => Number == 0;

    public override string ToString() => "Document " + Number;
  }

  /// <summary>
  /// Names an element by its document's number and its number in that document; 0 is empty.
  /// </summary>
  public struct ElementId
  {
    public ElementId( int inDocumentNumber, int inNumber )
    {
      DocumentNumber = inDocumentNumber;
      Number = inNumber;
    }

    public int DocumentNumber { get; }

    public int Number { get; }

    public static ElementId Empty => new ElementId();

    public bool IsEmpty => Number == 0;

    public static bool operator ==( ElementId a, ElementId b ) => a.Equals( b );

    public static bool operator !=( ElementId a, ElementId b ) => !a.Equals( b );

    public override bool Equals( object inOther ) => inOther is ElementId lOther && lOther.DocumentNumber == DocumentNumber && lOther.Number == Number;

    public override int GetHashCode() => DocumentNumber * 65521 + Number;

    public override string ToString() => "Element " + DocumentNumber + "." + Number;
  }

  public struct PdmObjectId
  {
    public PdmObjectId( object inId )
    {
      Id = inId;
    }

    public object Id { get; }

    public override string ToString() => "PdmObject " + Id;
  }

  public class Property
  {
    public Property( object inValue )
    {
      Value = inValue;
    }

    public object Value { get; }

    public override string ToString() => "Property " + Value;
  }

  public class PropertyDefinition
  {
    public PropertyDefinition( string inDomain, string inName )
    {
      Domain = inDomain;
      Name = inName;
    }

    public string Domain { get; }

    public string Name { get; }
  }

  public class SmartPoint3D
  {
    public SmartPoint3D( double inX, double inY, double inZ )
    {
      X = inX;
      Y = inY;
      Z = inZ;
    }

    public double X { get; }

    public double Y { get; }

    public double Z { get; }

    public override string ToString() => $"({X}, {Y}, {Z})";
  }

  public class SmartDirection3D : SmartPoint3D
  {
    public SmartDirection3D( double inX, double inY, double inZ )
      : base( inX, inY, inZ )
    {
    }
  }

  /// <summary>
  /// An origin and a direction: the axis itself, the normal of a plane, the Z axis of a frame.
  /// </summary>
  public class SmartAxis3D
  {
    public SmartAxis3D( SmartPoint3D inOrigin, SmartDirection3D inDirection )
    {
      Origin = inOrigin;
      Direction = inDirection;
    }

    public SmartPoint3D Origin { get; }

    public SmartDirection3D Direction { get; }

    public override string ToString() => $"{Origin} {Direction}";
  }

  public class SmartPlane3D : SmartAxis3D
  {
    public SmartPlane3D( SmartPoint3D inOrigin, SmartDirection3D inNormal )
      : base( inOrigin, inNormal )
    {
    }
  }

  public class SmartFrame3D : SmartAxis3D
  {
    public SmartFrame3D( SmartPoint3D inOrigin, SmartDirection3D inZDirection )
      : base( inOrigin, inZDirection )
    {
    }
  }

  public class SmartInteger
  {
    public SmartInteger( int inValue )
    {
      Value = inValue;
    }

    public int Value { get; }

    public override string ToString() => Value.ToString();
  }

  public class SmartText
  {
    public SmartText( string inValue )
    {
      Value = inValue;
    }

    public string Value { get; }

    public override string ToString() => Value;
  }

  /// <summary>
  /// A family driver value.
  /// </summary>
  public class SmartObject
  {
    public SmartObject( object inValue )
    {
      Value = inValue;
    }

    public object Value { get; }

    public override string ToString() => "" + Value;
  }

  public class Transform3D
  {
  }

  public enum UserAnswerType
  {
    None,
    Yes,
    Previous
  }

  public class UserQuestion
  {
    public string Title { get; set; }

    public string Label { get; set; }

    public string Prompt { get; set; }

    public bool AllowsEmpty { get; set; }

    public bool AllowsCreation { get; set; }

    public bool AllowsPrevious { get; set; }

    public bool AllowsNext { get; set; }

    public bool AcceptsAuto { get; set; }
  }
}
