/*
 * Connects the design automation contracts to the application. The contract assembly is registered
 * right away. The host objects, each pairing a host class with the interface it serves, are
 * created immediately if the application is already running, or queued as a start action
 * otherwise. End does nothing.
 */
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Kernel.SX;
using ZalsaNia.Kernel.WX;

namespace ZalsaNia.Cad.Design.Automating.Host
{
	/// <summary>
	/// Class to launch gateway from ZalsaNia.
	/// </summary>
	public static class Session
	{
		/// <summary>
		/// Starts the gateway.
		/// </summary>
		public static void Start()
		{
			// The contract assembly is registered on both paths, before any host is made.
			ZalsaNia.Kernel.SX.Automating.AddContractAssembly( "ZalsaNia.Cad.Design.Automating" );

			// Before the application has started, MakeHosts is queued to run at start instead of
			// being called now.
			if ( Application.IsStarted )
			{
				MakeHosts();
			}
			else
			{
				Application.AddStartAction( MakeHosts );
			}
		}

		private static void MakeHosts()
		{
			// Each call pairs a host implementation type with its contract interface; there are
			// eight such pairs.
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostParts ), typeof ( IParts ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostAssemblies ), typeof ( IAssemblies ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostRepresentations ), typeof ( IRepresentations ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostMechanisms ), typeof ( IMechanisms ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostSimulations ), typeof ( ISimulations ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostTools ), typeof ( ITools ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostUnfoldings ), typeof ( IUnfoldings ) );
			ZalsaNia.Kernel.SX.Automating.MakeHosts( typeof ( HostBoms ), typeof ( IBoms ) );
		}

		/// <summary>
		/// Licence modules that allow kinematics, checked as one.
		/// </summary>
		public static ZalsaNia.Kernel.SX.Protection.LicenseModule KinematicsAllowedModules => ZalsaNia.Kernel.SX.Protection.LicenseModule.Kinematics | ZalsaNia.Kernel.SX.Protection.LicenseModule.Flexibles;

		/// <summary>
		/// Ends the gateway.
		/// </summary>
		public static void End()
		{
		}
	}
}
