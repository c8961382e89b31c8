/*
 * Declares the extended add-in COM interface that OnConnection casts the add-in instance to. It
 * reads AddInEvents and sets Description, GuiVersion and Visible. Because the interface is
 * IUnknown-based, calls go through vtable slots in declaration order after the base interface, so
 * members must keep their order.
 */
namespace SolidEdgeFramework
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Extended add-in interface
    /// </summary>
    [
    ComImport, Guid("DC601E2F-5BB3-4BF2-A9C7-03E60975E897"),
    TypeLibType(TypeLibTypeFlags.FDispatchable),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    ]
    public interface ISEAddInEx : ISEAddIn
    {
        #region AddInEx Property

        /// <summary>
        /// Returned as a raw IUnknown pointer and cast by the caller to the add-in events
        /// interface.
        /// </summary>
        [DispId(268632066)]
        object AddInEvents
        {
            [DispId(268632066)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        #endregion

        #region AddIn Property

        /// <summary>
        /// The DispId values must match the ones the host defines for these properties.
        /// </summary>
        [DispId(3)]
        string Description
        {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(3)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(5)]
        int GuiVersion
        {
            [DispId(5)]
            get;

            [DispId(5)]
            [param: In]
            set;
        }

        [DispId(8)]
        bool Visible
        {
            [DispId(8)]
            get;

            [DispId(8)]
            [param: In]
            set;
        }

        #endregion
    }
}
