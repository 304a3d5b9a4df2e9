// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.DB.Families.Parameters.
using ZalsaNia.Kernel.DB.Families.Documents;

namespace ZalsaNia.Kernel.DB.Families.Parameters
{
  public class BasicSmartCode : SmartCode
  {
    public BasicSmartCode( object inOwner, string inCode )
    {
      Code = inCode;
    }

    public string Code { get; }
  }

  public class DependenceBasicSmartFamily : SmartFamily
  {
    public DependenceBasicSmartFamily( object inOwner, FamilyDocument inFamily )
    {
      Family = inFamily;
    }

    public FamilyDocument Family { get; }
  }

  public class SmartCode
  {
  }

  public class SmartFamily
  {
  }
}
