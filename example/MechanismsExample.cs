using System;
using System.Linq;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Joints;
using ZalsaNia.Cad.Design.DB.RigidGroups;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.D3;
using ZalsaNia.Kernel.DB.D3.Points;
using ZalsaNia.Kernel.DB.Entities;
using DbReal = ZalsaNia.Kernel.DB.Parameters.SmartReal;

namespace Example
{
  /// <summary>
  /// The CAD side makes a mechanism with a rigid group of two part occurrences and a revolute joint
  /// to the ground; the client reads it back and sees a refused joint creation.
  /// </summary>
  internal static class MechanismsExample
  {
    public static void Run()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      PartDocument lPart = new PartDocument();
      Entity lFirst = lAssembly.MakeMechanicalDocumentInclusion( lPart, null, null, false, null, "Arm" ).ChildEntity;
      Entity lSecond = lAssembly.MakeMechanicalDocumentInclusion( lPart, null, null, false, null, "Pin" ).ChildEntity;
      lAssembly.MakeMechanism( false, false, false );
      RigidGroupDefinitionEntity lGroup = new RigidGroupDefinitionEntity( lAssembly, 0 );
      lGroup.SetTargets( new EntityList( new[] { lFirst, lSecond } ) );
      lAssembly.RigidGroupsManagementOperation.AddRigidGroup( lGroup );
      RevoluteJointDefinitionEntity lJoint = new RevoluteJointDefinitionEntity( lAssembly, 0 )
      {
        FirstRigidGroup = (RigidGroupDefinitionEntity) lAssembly.GroundRigidGroupEntity,
        SecondRigidGroup = lGroup,
        Axis = new SmartAxis( new SmartPoint( 0, 0, 0 ), new SmartDirection( 0, 0, 1 ) ),
        Point = new SmartPoint( 0, 0, 0 ),
        InitialAngle = new DbReal( 0.5 ),
      };
      lAssembly.JointsManagementOperation.AddJoint( lJoint );

      IMechanisms lMechanisms = ZalsaNiaDesignHost.Mechanisms;
      DocumentId lId = DocumentsHost.MakeDocumentId( lAssembly );
      Console.WriteLine( "IsMechanism: " + lMechanisms.IsMechanism( lId ) );
      Console.WriteLine( "Rigid groups: " + lMechanisms.GetRigidGroups( lId ).Count + ", ground " + lMechanisms.GetGroundRigidGroup( lId ) );
      ElementId lGroupId = ElementsHost.MakeElementId( lGroup );
      Console.WriteLine( "Constituents: " + string.Join( ", ", lMechanisms.GetRigidGroupConstituents( lGroupId ).Select( c => ElementsHost.FindElement( c ).Name ) ) );
      foreach ( ElementId lJointId in lMechanisms.GetJoints( lId ) )
      {
        lMechanisms.GetRevoluteJoint( lJointId, out _, out _, out SmartAxis3D lAxis, out _, out _, out SmartReal lInitial, out SmartReal lMinimum, out _ );
        Console.WriteLine( "Joint: " + lMechanisms.GetJointType( lJointId ) + ", axis Z " + lAxis.Direction.Z + ", initial angle " + lInitial.Value + ", limits " + ( lMinimum != null ) );
      }
      Console.WriteLine( "Configurations: " + lMechanisms.GetConfigurations( lId ).Count + ", stage " + lMechanisms.GetMechanismStage( lId ) );

      ApplicationHost.StartModifying();
      try
      {
        lMechanisms.CreatePrismaticJoint( lId, lGroupId, lGroupId, new SmartDirection3D( 1, 0, 0 ), new SmartReal( 0 ), null, null );
      }
      catch ( UnauthorizedAccessException lError )
      {
        Console.WriteLine( "CreatePrismaticJoint: " + lError.Message );
      }
      ApplicationHost.EndModifying();
    }
  }
}
