/*
 * Wraps a dual COM collection one level above Properties. Item takes a VARIANT index and returns a
 * Properties collection, and enumeration yields its members in turn.
 */
namespace SolidEdgeFramework {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("AED8FE5F-3129-11D1-BC83-0800360E1E02")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [DefaultMember("Item")]
    public interface PropertySets : System.Collections.IEnumerable {
        
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Custom" +
            "Marshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        new System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// DispId 0 marks Item as the value member, matching DefaultMember, so late-bound callers
        /// can index the object directly.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        SolidEdgeFramework.Properties Item([In] [MarshalAs(UnmanagedType.Struct)] object vIndex);
    }
}
