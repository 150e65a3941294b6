namespace TELVEVIO.CCW.MSP.XamlConfig.Base
{
    /// <summary>
    /// The data type of a config data source. Each member is named like its MemberDataType
    /// counterpart, because the data sources map one to the other by name.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// A single bit of the target member
        /// </summary>
        BIT,

        /// <summary>
        /// A range of bits of the target member
        /// </summary>
        BITFIELD,

        /// <summary>
        /// 8-bit unsigned
        /// </summary>
        BYTE,

        /// <summary>
        /// 8-bit signed
        /// </summary>
        SINT,

        /// <summary>
        /// 8-bit unsigned
        /// </summary>
        USINT,

        /// <summary>
        /// 16-bit signed
        /// </summary>
        INT,

        /// <summary>
        /// 16-bit unsigned
        /// </summary>
        UINT,

        /// <summary>
        /// 32-bit signed
        /// </summary>
        DINT,

        /// <summary>
        /// 32-bit unsigned
        /// </summary>
        UDINT,

        /// <summary>
        /// 64-bit signed
        /// </summary>
        LINT,

        /// <summary>
        /// 64-bit unsigned
        /// </summary>
        ULINT,

        /// <summary>
        /// 16-bit unsigned
        /// </summary>
        WORD,

        /// <summary>
        /// 32-bit unsigned
        /// </summary>
        DWORD,

        /// <summary>
        /// 64-bit unsigned
        /// </summary>
        LWORD,

        /// <summary>
        /// 32-bit floating point
        /// </summary>
        REAL,

        /// <summary>
        /// 64-bit floating point
        /// </summary>
        LREAL,

        /// <summary>
        /// The same as BIT
        /// </summary>
        Bit = BIT,

        /// <summary>
        /// The same as BITFIELD
        /// </summary>
        BitField = BITFIELD
    }
}
