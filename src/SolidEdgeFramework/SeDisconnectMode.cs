/*
 * Lists the three disconnect modes that OnDisconnection receives, numbered 1 to 3 like the connect
 * modes.
 */
namespace SolidEdgeFramework {
    [System.Runtime.InteropServices.TypeIdentifierAttribute("8a7efa3a-f000-11d1-bdfc-080036b4d502", "SolidEdgeFramework.SeDisconnectMode")]
    public enum SeDisconnectMode {
        
        seDisconnectAtShutdown = 1,
        
        seDisconnectByUser = 2,
        
        seDisconnectExternally = 3,
    }
}
