using System;
using System.Runtime.InteropServices;

namespace IXVOTEC.OIMS.Drawing
{
    #region IObjectSafety接口

    /// <summary>
    /// COM IObjectSafety; the GUID and method order must match the system definition, or the host's
    /// interface query fails.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    public interface IObjectSafety
    {
        //this is the method of the marked safe for scripting interface that is needed
        //to allow the control (ActiveX control) that will be hosted by the AxHost,
        //to be markeds as safe for scripting.
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref Guid riid,
                                        [MarshalAs(UnmanagedType.U4)] ref int pdwSupportedOptions,
                                        [MarshalAs(UnmanagedType.U4)] ref int pdwEnabledOptions);


        //this is the method of the marked safe for initializing interface that is needed
        //to allow the control (ActiveX control) that will be hosted by the AxHost,
        //to be marked as safe for initializing.
        [PreserveSig]
        int SetInterfaceSafetyOptions(ref Guid riid,
                                         [MarshalAs(UnmanagedType.U4)] int dwOptionSetMask,
                                         [MarshalAs(UnmanagedType.U4)] int dwEnabledOptions);
    }
    #endregion
}
