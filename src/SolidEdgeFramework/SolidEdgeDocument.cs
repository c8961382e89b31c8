/*
 * Lets a caller activate a COM document, read its full name, save it under a new name and fetch
 * its properties object.
 */
namespace SolidEdgeFramework {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dispatch interface listing only the members used here; calls go by DispId, so each id must
    /// match the type library.
    /// </summary>
    [ComImport()]
    [Guid("206144CB-E939-4CDC-A41D-4954AD3B0E4B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface SolidEdgeDocument {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Activate();
        
        /// <summary>
        /// The name arrives as a BSTR and is converted to a managed string.
        /// </summary>
        [DispId(9)]
        string FullName {
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Only NewName is required. Each optional argument is a VARIANT, and a C# call that omits
        /// it sends Type.Missing, which tells the server the argument is absent.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string NewName, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object IsATemplate, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object FileFormat, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object ReadOnlyEnforced, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object newstatus, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object UpdateLinkInContainer, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object UpdateAllLinksInContainer);
        
        /// <summary>
        /// Typed only as object and marshaled as IDispatch, so the interface the result supports is
        /// known only when a cast queries it at run time.
        /// </summary>
        [DispId(52)]
        object Properties {
            [DispId(52)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }
}
