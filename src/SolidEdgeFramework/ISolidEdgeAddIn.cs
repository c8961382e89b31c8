/*
 * Declares an IUnknown-based COM interface with three calls. One passes an application object, a
 * connect mode and an add-in object. One passes an environment id string, an environment object
 * and a first-time flag. One passes a disconnect mode.
 */
namespace SolidEdgeFramework {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Without IDispatch, callers reach these methods only by vtable slot, so their declared order
    /// must stay fixed.
    /// </summary>
    [ComImport()]
    [Guid("D3F30AE5-2582-11D2-BAF9-080036230602")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISolidEdgeAddIn {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnConnection([In] [MarshalAs(UnmanagedType.IDispatch)] object Application, [In] SeConnectMode ConnectMode, [In] [MarshalAs(UnmanagedType.Interface)] AddIn AddInInstance);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnConnectToEnvironment([In] [MarshalAs(UnmanagedType.BStr)] string EnvCatID, [In] [MarshalAs(UnmanagedType.IDispatch)] object pEnvironmentDispatch, [In] bool bFirstTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnDisconnection([In] SeDisconnectMode DisconnectMode);
    }
}
