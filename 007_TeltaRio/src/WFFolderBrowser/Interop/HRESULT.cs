namespace WFFolderBrowser.Interop
{
    /// <summary>
    /// COM result codes.
    /// </summary>
    internal enum HRESULT : long
    {
        /// <summary>
        /// long holds 0x80070057 and 0x8007000E as positive values, which an int-based enum cannot.
        /// </summary>
        S_FALSE = 0x0001,
        S_OK = 0x0000,
        E_INVALIDARG = 0x80070057,
        E_OUTOFMEMORY = 0x8007000E
    }
}
