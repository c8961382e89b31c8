/*
 * Declares the small subset of the Solid Edge Application interface used here, plus the
 * application event source. Application is IDispatch-based, so each call is resolved by its DispId
 * rather than by position, and unused members can be left out. DISEApplicationEvents describes the
 * event method with DispId 5. DISEApplicationEvents_Event, through ComEventInterface, lets += on
 * AfterDocumentSave create the COM event sink, and the delegate carries the same parameters.
 */
namespace SolidEdgeFramework
{
    using System.Runtime.InteropServices;

    #region Application Interface

    [
    ComImport,
    Guid("DED89DB0-45B6-11ce-B307-0800363A1E02"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)
    ]
    public interface Application
    {
        [DispId(18)]
        bool DisplayAlerts { [DispId(18)] set; [DispId(18)] get; }

        /// <summary>
        /// The setter receives a BSTR, so any .NET string can be assigned directly.
        /// </summary>
        [DispId(46)]
        string StatusBar { [DispId(46)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] [DispId(46)] set; }

        /// <summary>
        /// Returned as IUnknown and cast by the caller to DISEApplicationEvents_Event to subscribe.
        /// </summary>
        [DispId(75)]
        object ApplicationEvents { [DispId(75)][return: MarshalAs(UnmanagedType.IUnknown)] get; }
    }
    #endregion Application Interface

    #region DISEApplicationEvents Interface

    /// <summary>
    /// Application event interface
    /// </summary>
    [
    ComImport, Guid("5E23ED5B-64E5-11d1-BA6B-080036230602"),
    TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface DISEApplicationEvents
    {
        /// <summary>
        /// The host raises events by DispId, so the value 5 is what routes AfterDocumentSave to
        /// this method.
        /// </summary>
        [DispId(5)]
        void AfterDocumentSave([In, MarshalAs(UnmanagedType.IDispatch)] object theDocument);
    }

    /// <summary>
    /// Hidden from COM; exists only so .NET event syntax can attach delegates to the COM source.
    /// </summary>
    [
    ComVisible(false),
    ComEventInterface(typeof(DISEApplicationEvents), typeof(DISEApplicationEvents)),
    TypeLibType(TypeLibTypeFlags.FHidden)
    ]
    public interface DISEApplicationEvents_Event
    {
        event DISEApplicationEvents_AfterDocumentSaveEventHandler AfterDocumentSave;
    }
    #endregion DISEApplicationEvents Interface

    #region DISEApplicationEvents Events

    /// <summary>
    /// The document arrives as an IDispatch object, and the handler casts it to SolidEdgeDocument.
    /// </summary>
    public delegate void DISEApplicationEvents_AfterDocumentSaveEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object theDocument);

    #endregion
}
