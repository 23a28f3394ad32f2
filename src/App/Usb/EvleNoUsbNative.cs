namespace App.Usb;

using System.Runtime.InteropServices;

/// <summary>
/// P/Invoke declarations for EvleNoUSB.dll; the DLL must be found on the native search path at first
/// call, or a DllNotFoundException is thrown.
/// </summary>
internal class EvleNoUsbNative
{
    [DllImport("EvleNoUSB.dll", EntryPoint = "OpenUSBDevice")]
    public static extern nint OpenUSBDevice(int vendorId, int productId);

    [DllImport("EvleNoUSB.dll", EntryPoint = "CloseUSBDevice")]
    public static extern nint CloseUSBDevice(nint deviceHandle);

    /// <summary>
    /// bytesWritten is declared as ulong while length is uint.
    /// </summary>
    [DllImport("EvleNoUSB.dll", EntryPoint = "WriteUSB")]
    public static extern bool WriteUSB(nint deviceHandle, byte[] buffer, uint length, ref ulong bytesWritten);

    [DllImport("EvleNoUSB.dll", EntryPoint = "ReadUSB")]
    public static extern bool ReadUSB(nint deviceHandle, byte[] buffer, uint length, ref ulong bytesRead);

    [DllImport("EvleNoUSB.dll", EntryPoint = "GetInputLength")]
    public static extern ushort GetInputLength(nint deviceHandle);

    [DllImport("EvleNoUSB.dll", EntryPoint = "GetOutputLength")]
    public static extern ushort GetOutputLength(nint deviceHandle);

    /// <summary>
    /// The ref string[] is marshalled by the runtime's default rules, not by any attribute here.
    /// </summary>
    [DllImport("EvleNoUSB.dll", EntryPoint = "GetErrorMsg")]
    public static extern uint GetErrorMsg(ref string[] messages, uint count);
}
