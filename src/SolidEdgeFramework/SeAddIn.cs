namespace SolidEdgeFramework
{
    using System.Runtime.InteropServices;

    #region AddIn Interface

    /// <summary>
    /// Add-in interface; ISEAddInEx declares again the members that are used.
    /// </summary>
    [
    ComImport, Guid("A50D497D-288A-11D2-B586-080036E8B802"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface ISEAddIn
    {
    }

    /// <summary>
    /// Coclass interface of the add-in instance the host hands to OnConnection.
    /// </summary>
    [
    ComImport, Guid("A50D497D-288A-11D2-B586-080036E8B802")
    ]
    public interface AddIn : ISEAddIn
    {
    }
    #endregion AddIn Interface

    #region DISEAddInEvents Interface

    /// <summary>
    /// Add-in events, as returned by ISEAddInEx.AddInEvents; no handler is hooked up.
    /// </summary>
    [
    ComVisible(false),
    TypeLibType(TypeLibTypeFlags.FHidden)
    ]
    public interface DISEAddInEvents_Event
    {
    }
    #endregion DISEAddInEvents Interface
}
