/*
 * Declares a disposable device handle contract that extends ICommonDeviceHandle with get-only
 * string and unsigned integer properties.
 */
namespace torneTec.HostCoreServer.DeviceListProvider
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Hides this interface from COM, even if the assembly is COM-visible.
	/// </summary>
	[ComVisible(false)]
	public interface IMrcpDeviceHandle : ICommonDeviceHandle, IDisposable
	{
		uint HandleType { get; }
		uint SystemId { get; }
		string SystemName { get; }
		string MacAddress { get; }
		string BoardName { get; }
		string AliasName { get; }
		uint DscnHimVersion { get; }
		uint InterfaceType { get; }
	}
}
