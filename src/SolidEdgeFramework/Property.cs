namespace SolidEdgeFramework {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dual interface; only Name and Value are declared, and their positions in the vtable must match
    /// the type library.
    /// </summary>
    [ComImport()]
    [Guid("AED8FE63-3129-11D1-BC83-0800360E1E02")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface Property {
        
        /// <summary>
        /// The property's name is returned as a BSTR marshaled to a managed string.
        /// </summary>
        [DispId(1)]
        string Name {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// DispId 0 makes Value the default member; it arrives as a VARIANT.
        /// </summary>
        [DispId(0)]
        object Value {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }
}
