/*
 * Lists the three connect modes that OnConnection receives, numbered 1 to 3.
 */
namespace SolidEdgeFramework {
    [System.Runtime.InteropServices.TypeIdentifierAttribute("8a7efa3a-f000-11d1-bdfc-080036b4d502", "SolidEdgeFramework.SeConnectMode")]
    public enum SeConnectMode {
        
        seConnectAtStartup = 1,
        
        seConnectByUser = 2,
        
        seConnectExternally = 3,
    }
}
