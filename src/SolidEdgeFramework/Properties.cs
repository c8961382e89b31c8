/*
 * Wraps a dual COM collection that hands out Property items and exposes the collection's own name.
 * Items come one at a time through Item, with the index carried as a VARIANT, or all in turn by
 * enumeration.
 */
namespace SolidEdgeFramework {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("AED8FE61-3129-11D1-BC83-0800360E1E02")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [DefaultMember("Item")]
    public interface Properties : System.Collections.IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard new-enum id. The custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, and new hides the inherited GetEnumerator so foreach
        /// uses this one.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Custom" +
            "Marshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new System.Collections.IEnumerator GetEnumerator();
        
        [DispId(6)]
        string Name {
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        SolidEdgeFramework.Property Item([In] [MarshalAs(UnmanagedType.Struct)] object vIndex);
    }
}
