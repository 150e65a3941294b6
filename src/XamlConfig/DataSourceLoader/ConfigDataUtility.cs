using System;
using System.Linq;
using System.Text;
using System.Globalization;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.Exception;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// It provides some utility methods for handling config data 
    /// </summary>
    internal static class ConfigDataUtility
    {
        /// <summary>
        /// Get the max value according the specified type
        /// </summary>
        /// <param name="type">the type of value</param>
        /// <returns>The max value for the specified type</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">Specified type is null or not supported</exception>
        public static double GetMaxValue(Type type)
        {
            // Null and non-numeric types are both rejected here, so the switch below always
            // matches one of its ten cases.
            if (!ConfigDataUtility.IsSupportedType(type))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, type));
            }

            double result = 0;
            switch (Type.GetTypeCode(type)) {
                case TypeCode.SByte:
                    result = SByte.MaxValue;
                    break;
                case TypeCode.Byte:
                    result = Byte.MaxValue;
                    break;
                case TypeCode.Int16:
                    result = Int16.MaxValue;
                    break;
                case TypeCode.UInt16:
                    result = UInt16.MaxValue;
                    break;
                case TypeCode.Int32:
                    result = Int32.MaxValue;
                    break;
                case TypeCode.UInt32:
                    result = UInt32.MaxValue;
                    break;
                case TypeCode.Int64:
                    // Int64.MaxValue likewise rounds up to 2^63 as a double.
                    result = Int64.MaxValue;
                    break;
                case TypeCode.UInt64:
                    // UInt64.MaxValue cannot be held exactly in a double and becomes 2^64 after
                    // the conversion, one more than the real maximum.
                    result = UInt64.MaxValue;
                    break;
                case TypeCode.Single:
                    result = Single.MaxValue;
                    break;
                case TypeCode.Double:
                    // Double.MaxValue is returned unchanged, so a range check on a double member
                    // never rejects a finite value.
                    result = Double.MaxValue;
                    break;
            }

            return result;

        }

        /// <summary>
        /// Get the max value according the specified type
        /// </summary>
        /// <typeparam name="T">the type of value</typeparam>
        /// <returns>The max value for the specified type</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">Specified type is not supported</exception>
        public static T GetMaxValue<T>() where T : struct, IConvertible, IComparable<T>
        {
            Type type = typeof(T);
            // The type check runs before the switch, so the default(T) start value is only a
            // placeholder and is always overwritten.
            if (!ConfigDataUtility.IsSupportedType(typeof(T)))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, type));
            }
            
            T result = default(T);
            switch (Type.GetTypeCode(type)) {
                case TypeCode.SByte:
                    // The maximum of the matching type is boxed and converted back to T through
                    // Convert.ChangeType, so the conversion can never overflow.
                    result = ConvertTo<T>(SByte.MaxValue);
                    break;
                case TypeCode.Byte:
                    result = ConvertTo<T>(Byte.MaxValue);
                    break;
                case TypeCode.Int16:
                    result = ConvertTo<T>(Int16.MaxValue);
                    break;
                case TypeCode.UInt16:
                    result = ConvertTo<T>(UInt16.MaxValue);
                    break;
                case TypeCode.Int32:
                    result = ConvertTo<T>(Int32.MaxValue);
                    break;
                case TypeCode.UInt32:
                    result = ConvertTo<T>(UInt32.MaxValue);
                    break;
                case TypeCode.Int64:
                    result = ConvertTo<T>(Int64.MaxValue);
                    break;
                case TypeCode.UInt64:
                    result = ConvertTo<T>(UInt64.MaxValue);
                    break;
                case TypeCode.Single:
                    result = ConvertTo<T>(Single.MaxValue);
                    break;
                case TypeCode.Double:
                    result = ConvertTo<T>(Double.MaxValue);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get the minimum value according the specified type
        /// </summary>
        /// <typeparam name="T">the type of value</typeparam>
        /// <returns>The minimum value for the specified type</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">Specified type is not supported</exception>
        public static T GetMinValue<T>() where T : struct, IConvertible, IComparable<T>
        {
            Type type = typeof(T);
            if (!ConfigDataUtility.IsSupportedType(typeof(T)))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, type));
            }
           
            T result = default(T);
            switch (Type.GetTypeCode(type)) {
                case TypeCode.SByte:
                    // For unsigned types the minimum comes back as zero.
                    result = ConvertTo<T>(SByte.MinValue);
                    break;
                case TypeCode.Byte:
                    result = ConvertTo<T>(Byte.MinValue);
                    break;
                case TypeCode.Int16:
                    result = ConvertTo<T>(Int16.MinValue);
                    break;
                case TypeCode.UInt16:
                    result = ConvertTo<T>(UInt16.MinValue);
                    break;
                case TypeCode.Int32:
                    result = ConvertTo<T>(Int32.MinValue);
                    break;
                case TypeCode.UInt32:
                    result = ConvertTo<T>(UInt32.MinValue);
                    break;
                case TypeCode.Int64:
                    result = ConvertTo<T>(Int64.MinValue);
                    break;
                case TypeCode.UInt64:
                    result = ConvertTo<T>(UInt64.MinValue);
                    break;
                case TypeCode.Single:
                    // Single.MinValue is the most negative finite float, not the smallest positive
                    // one, so every range here is symmetric around zero for the float types.
                    result = ConvertTo<T>(Single.MinValue);
                    break;
                case TypeCode.Double:
                    result = ConvertTo<T>(Double.MinValue);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get the minimum value for the specified type
        /// </summary>
        /// <param name="type">The specified type</param>
        /// <returns>The minimum value</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">Specified type is null or not supported</exception>
        public static double GetMinValue(Type type)
        {
            if (!ConfigDataUtility.IsSupportedType(type))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, type));
            }

            double result = 0;
            switch (Type.GetTypeCode(type)) {
                case TypeCode.SByte:
                    // The implicit widening from sbyte gives -128 exactly.
                    result = SByte.MinValue;
                    break;
                case TypeCode.Byte:
                    result = Byte.MinValue;
                    break;
                case TypeCode.Int16:
                    result = Int16.MinValue;
                    break;
                case TypeCode.UInt16:
                    result = UInt16.MinValue;
                    break;
                case TypeCode.Int32:
                    result = Int32.MinValue;
                    break;
                case TypeCode.UInt32:
                    result = UInt32.MinValue;
                    break;
                case TypeCode.Int64:
                    result = Int64.MinValue;
                    break;
                case TypeCode.UInt64:
                    result = UInt64.MinValue;
                    break;
                case TypeCode.Single:
                    result = Single.MinValue;
                    break;
                case TypeCode.Double:
                    // Double.MinValue is the most negative finite double, such as -1.797e308.
                    result = Double.MinValue;
                    break;
            }

            return result;

        }

        /// <summary>
        /// Get the size of specified type in bytes
        /// </summary>
        /// <typeparam name="T">the type to get size from</typeparam>
        /// <returns>the number of bytes for the specified type</returns>
        public static int GetSize<T>() where T : struct, IConvertible, IComparable<T>
        {
            // Unlike GetMaxValue and GetMinValue, this never throws; any unsupported T gives -1,
            // which callers must check before using it as a length.
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return 1;
                case TypeCode.UInt16:
                case TypeCode.Int16:
                    return 2;
                case TypeCode.UInt32:
                case TypeCode.Int32:
                case TypeCode.Single:
                    return 4;
                case TypeCode.UInt64:
                case TypeCode.Int64:
                case TypeCode.Double:
                    return 8;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Get size of specified type in bytes
        /// </summary>
        /// <param name="type">The specified type</param>
        /// <returns>The number of bytes for the specified value</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">The specified type is null</exception>
        public static int GetSize(Type type)
        {
            // Only a null type throws here. A non-null unsupported type such as string falls
            // through to -1.
            if (type == null)
            {
                throw new XamlConfigDataStructException(ModuleMSPRes.XamlDataTypeNullMessage);
            }
           
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return 1;
                case TypeCode.UInt16:
                case TypeCode.Int16:
                    return 2;
                case TypeCode.UInt32:
                case TypeCode.Int32:
                case TypeCode.Single:
                    return 4;
                case TypeCode.UInt64:
                case TypeCode.Int64:
                case TypeCode.Double:
                    return 8;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Test if the specified type is numeric type
        /// </summary>
        /// <param name="type">the type to be tested</param>
        /// <returns>true if type is numeric and false otherwise</returns>
        public static bool IsSupportedType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            
            // Boolean, Char, Decimal and DateTime all count as unsupported, so only the ten
            // fixed-size numeric types pass.
            TypeCode typeCode = Type.GetTypeCode(type);
            switch (typeCode)
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Create a full mask (all bits set) with the size of the specified value type
        /// </summary>
        /// <param name="type">the specified value type</param>
        /// <returns>the full mask for the specified type</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">The specified type is null or not supported</exception>
        public static byte[] CreateMask(Type type)
        {
            // The switch below can reach its null default only if it and IsSupportedType list
            // different types.
            if (!IsSupportedType(type))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, type));
            }

            // create full mask with value is 0xFF
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                    return new byte[] { 0xFF };
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    return new byte[] { 0xFF, 0xFF };
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Single:
                    // Single shares the 4-byte mask and Double the 8-byte mask, because masks
                    // depend only on byte size.
                    return new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Double:
                    return new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                default:
                    return null;
            }
           
        }

        /// <summary>
        /// Create mask with some bits are occupy dependending on specified type
        /// </summary>
        /// <remarks>bit start=0 is the lowest and end is the highest, (start and end must in interval [0..type_size-1]</remarks>
        /// <param name="type">the specified type</param>
        /// <param name="start">the position which bit begin to be occupied at</param>
        /// <param name="end">the position which bit end to be occupied at</param>
        /// <returns>mask with the specified bits set</returns>
        /// <exception cref="System.ArgumentException">The parameter for creating mask is not valid or type is not supported</exception>
        public static byte[] CreateMask(Type type, int start, int end)
        {
            // validate mask params
            if (!IsValidMaskParams(type, start, end))
            {
                throw new ArgumentException(ModuleMSPRes.XamlInvalidParamForMaskMessage);
            }
            
            // create mask byte array 
            byte[] mask = ConfigDataUtility.CreateMask(type);
            
            //clear all bits of mask
            Array.Clear(mask, 0, mask.Length);

            // set bits with the specified range 
            for (int i = start; i <= end; i++) {
                // Bit 0 is the least significant bit of byte 0, which matches the little-endian
                // layout BitConverter uses on x86. For example, start=4, end=11 gives mask { 0xF0,
                // 0x0F }.
                int majorPos = i / 8; // this is position in byte array
                int minorPos = i % 8; // this is position in a byte
                // A bit is only ever set here, never cleared, so overlapping bits are harmless.
                mask[majorPos] |= (byte)(0x1 << minorPos);
            }
            return mask;
        }

        /// <summary>
        /// Test if the specified parameters is valid for the specified type
        /// </summary>
        /// <param name="type">the specified type</param>
        /// <param name="start">the start bit</param>
        /// <param name="end">the end bit</param>
        /// <returns>true if valid otherwise false</returns>
        private static bool IsValidMaskParams(Type type, int start, int end)
        {
            if (!IsSupportedType(type))
            {
                return false;
            }
            // start == end is allowed and selects a single bit. Negative values are not rejected
            // here, and a negative index would fail on the array access.
            if (start > end)
            {
                return false;
            }
            int size = GetSize(type);
            // For a 2-byte type, valid bit indices run from 0 to 15, so end=16 is rejected.
            if (start >= size * 8 || end >= size * 8)
            {
                return false;
            }
            
            return true;
        }
      
        /// <summary>
        /// Test if the specified type has sign
        /// </summary>
        /// <param name="type">the specified type to be test</param>
        /// <returns>true if the type has sign and false otherwise</returns>
        public static bool IsSignedType(Type type)
        {
            bool result = false;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                // Single and Double count as signed, so callers that use this to choose arithmetic
                // behavior will treat floats as signed.
                case TypeCode.Single:
                case TypeCode.Double:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Handles value shifting for generic type 
        /// It shifts only value type which is "SByte/Byte/Int16/UInt16/Int32/UInt32/Int64/UInt64"   
        /// </summary>
        /// <typeparam name="T">the type of value to be shifted</typeparam>
        /// <param name="value">value to be shifted</param>
        /// <param name="shift">the shifting offset</param>
        /// <returns>The result of shifting to the left</returns>
        public static T LeftShift<T>(T value, int shift) where T : struct , IConvertible, IComparable<T>
        {

            if (!IsSupportedType(typeof(T)))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, typeof(T)));
            }
            
            // Single and Double pass the supported check but reach the default case, so shifting a
            // float returns 0 rather than throwing.
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.SByte:
                    // The shift happens in int (or long for the 64-bit types). The 8- and 16-bit
                    // results are cast back to their own width first, so the bits shifted out are
                    // dropped as they are for the wider types. For example, byte 0x80 << 1 gives 0.
                    return ConvertTo<T>((sbyte)(ConvertTo<sbyte>(value) << shift));
                case TypeCode.Byte:
                    return ConvertTo<T>((byte)(ConvertTo<byte>(value) << shift));
                case TypeCode.Int16:
                    return ConvertTo<T>((Int16)(ConvertTo<Int16>(value) << shift));
                case TypeCode.UInt16:
                    return ConvertTo<T>((UInt16)(ConvertTo<UInt16>(value) << shift));
                case TypeCode.Int32:
                    return ConvertTo<T>(ConvertTo<Int32>(value) << shift);
                case TypeCode.UInt32:
                    return ConvertTo<T>(ConvertTo<UInt32>(value) << shift);
                case TypeCode.Int64:
                    return ConvertTo<T>(ConvertTo<Int64>(value) << shift);
                case TypeCode.UInt64:
                    return ConvertTo<T>(ConvertTo<UInt64>(value) << shift);
                default:
                    return default(T);
            }

        }

        /// <summary>
        /// Handles value shifting for generic type 
        /// It shifts only value type which is "SByte/Byte/Int16/UInt16/Int32/UInt32/Int64/UInt64"   
        /// </summary>
        /// <typeparam name="T">the type of value to be shifted</typeparam>
        /// <param name="value">value to be shifted</param>
        /// <param name="shift">the shifting offset</param>
        /// <returns>The result of shifting to the right</returns>
        public static T RightShift<T>(T value, int shift) where T : struct , IConvertible, IComparable<T>
        {
            if (!IsSupportedType(typeof(T)))
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataTypeNotSupportMessage, typeof(T)));
            }
            
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.SByte:
                    // The sbyte, Int16, Int32 and Int64 cases use an arithmetic shift, so negative
                    // values keep their sign. For example, -8 >> 1 gives -4.
                    return ConvertTo<T>(ConvertTo<sbyte>(value) >> shift);
                case TypeCode.Byte:
                    return ConvertTo<T>(ConvertTo<byte>(value) >> shift);
                case TypeCode.Int16:
                    return ConvertTo<T>(ConvertTo<Int16>(value) >> shift);
                case TypeCode.UInt16:
                    return ConvertTo<T>(ConvertTo<UInt16>(value) >> shift);
                case TypeCode.Int32:
                    return ConvertTo<T>(ConvertTo<Int32>(value) >> shift);
                case TypeCode.UInt32:
                    return ConvertTo<T>(ConvertTo<UInt32>(value) >> shift);
                case TypeCode.Int64:
                    return ConvertTo<T>(ConvertTo<Int64>(value) >> shift);
                case TypeCode.UInt64:
                    return ConvertTo<T>(ConvertTo<UInt64>(value) >> shift);
                default:
                    return default(T);
            }

        }

        /// <summary>
        /// Create value in generic type from a byte array
        /// </summary>
        /// <typeparam name="T">generic type to be created</typeparam>
        /// <param name="value">original data to be converted</param>
        /// <param name="offset">the position starts reading data from</param>
        /// <param name="rightShift">number of right shift to get value</param>
        /// <param name="ci">[Optional]culture info</param>
        /// <returns>The created object in generic type</returns>
        /// <exception cref="TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException">specified value is null or the size of data in byte array is not correct for creating value based on the specified type</exception>
        public static T ConvertFromByteArray<T>(byte[] value, int offset, int rightShift = 0, CultureInfo ci = null) where T : struct , IConvertible, IComparable<T>
        {
            if (value == null)
            {
                throw new XamlConfigDataStructException(ModuleMSPRes.XamlConfigDataNullMessage);
            }

            // The condition needs offset + size bytes. For example, a 10-byte buffer with an Int32
            // at offset 6 needs indices 6 through 9 and passes, while offset 7 throws.
            if (value.Count() <= offset + ConfigDataUtility.GetSize<T>() - 1)
            {
                throw new XamlConfigDataStructException(string.Format(ModuleMSPRes.XamlDataSizeNotLongToConstructValueMessage, value.Count(), typeof(T)));
            }
            
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.SByte:
                    // The byte is reinterpreted as two's complement before conversion, so 0xFF
                    // reads as -1.
                    return ConvertTo<T>((sbyte)value[offset],ci);
                case TypeCode.Byte:
                    // For 1-byte types, rightShift is ignored.
                    return ConvertTo<T>(value[offset],ci);
                case TypeCode.Int16:
                    // BitConverter reads in machine byte order, and on .NET Framework x86/x64 that
                    // is little-endian, so the buffer is assumed to be little-endian.
                    return ConvertTo<T>(BitConverter.ToInt16(value, offset) >> rightShift,ci);
                case TypeCode.UInt16:
                    return ConvertTo<T>(BitConverter.ToUInt16(value, offset) >> rightShift,ci);
                case TypeCode.Int32:
                    // For 32-bit and smaller types the shift count is masked to 5 bits by C#, and
                    // for 64-bit types to 6 bits, so a count of 32 on an Int32 leaves the value
                    // unchanged.
                    return ConvertTo<T>(BitConverter.ToInt32(value, offset) >> rightShift,ci);
                case TypeCode.UInt32:
                    return ConvertTo<T>(BitConverter.ToUInt32(value, offset) >> rightShift,ci);
                case TypeCode.Int64:
                    return ConvertTo<T>(BitConverter.ToInt64(value, offset) >> rightShift,ci);
                case TypeCode.UInt64:
                    return ConvertTo<T>(BitConverter.ToUInt64(value, offset) >> rightShift,ci);
                case TypeCode.Single:
                    // Floating types ignore rightShift because shifting a float is not defined.
                    return ConvertTo<T>(BitConverter.ToSingle(value, offset),ci);
                case TypeCode.Double:
                    return ConvertTo<T>(BitConverter.ToDouble(value, offset),ci);
                default:
                    return default(T);
            }

        }

        /// <summary>
        /// Convert a generic type to a byte array
        /// </summary>
        /// <typeparam name="T">The generic type to be converted</typeparam>
        /// <param name="value">the value to be conveted</param>
        /// <param name="ci">[Optional] The culture info</param>
        /// <returns>byte array created from type T</returns>
        public static byte[] ConvertToByteArray<T>(object value, CultureInfo ci = null) where T : struct, IConvertible, IComparable<T>
        {
            if (ci == null)
            {
                // The culture only matters when value is a string, for example "1,5" versus "1.5".
                ci = CultureInfo.CurrentCulture; // default culture is the current formatting culture
            }
            // This overload delegates with a shift of 0.
            return ConvertToByteArray<T>(value, 0, ci);
        }

        /// <summary>
        /// Convert a generic type to a byte array
        /// </summary>
        /// <typeparam name="T">The generic type to be converted</typeparam>
        /// <param name="value">the value to be conveted</param>
        /// <param name="ci">[Optional] The culture info</param>
        /// <param name="rightShift">number of right shift before converting</param>
        /// <returns>byte array created from type T</returns>
        public static byte[] ConvertToByteArray<T>(object value, int rightShift, CultureInfo ci = null) where T : struct, IConvertible, IComparable<T>
        {
            if (ci == null)
            {
                ci = CultureInfo.CurrentCulture; // default culture is the current formatting culture
            }
            byte[] result = null;
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Boolean:
                    // Boolean is accepted here even though IsSupportedType rejects it, and it
                    // gives a 1-byte array.
                    result = System.BitConverter.GetBytes(ConvertTo<bool>(value, ci));
                    break;
                case TypeCode.SByte:
                    // The casts back to byte keep only the low 8 bits of the shifted int, so the
                    // result always has the size of T. For example, sbyte -1 >> 1 is still -1,
                    // which gives 0xFF.
                    result = new byte[] { (byte)(ConvertTo<sbyte>(value, ci) >> rightShift) };
                    break;
                case TypeCode.Byte:
                    result = new byte[] { (byte)(ConvertTo<byte>(value, ci) >> rightShift) };
                    break;
                case TypeCode.Int16:
                    // The Int16 and UInt16 casts truncate the int produced by the shift, so
                    // GetBytes receives a 2-byte value and the array length matches GetSize.
                    result = System.BitConverter.GetBytes((Int16)(ConvertTo<Int16>(value, ci) >> rightShift));
                    break;
                case TypeCode.UInt16:
                    result = System.BitConverter.GetBytes((UInt16)(ConvertTo<UInt16>(value, ci) >> rightShift));
                    break;
                case TypeCode.Int32:
                    result = System.BitConverter.GetBytes(ConvertTo<Int32>(value, ci) >> rightShift);
                    break;
                case TypeCode.UInt32:
                    result = System.BitConverter.GetBytes(ConvertTo<UInt32>(value, ci) >> rightShift);
                    break;
                case TypeCode.Int64:
                    result = System.BitConverter.GetBytes(ConvertTo<Int64>(value, ci) >> rightShift);
                    break;
                case TypeCode.UInt64:
                    result = System.BitConverter.GetBytes(ConvertTo<UInt64>(value, ci) >> rightShift);
                    break;
                case TypeCode.Single:
                    result = System.BitConverter.GetBytes(ConvertTo<Single>(value, ci));
                    break;
                case TypeCode.Double:
                    result = System.BitConverter.GetBytes(ConvertTo<Double>(value, ci));
                    break;
            }
            // For a T that matches no case, such as Decimal, the result is null.
            return result;
        }

        /// <summary>
        /// Convert a value from a type "src" to a generic type "T"
        /// </summary>
        /// <typeparam name="T">The generic type of destination type</typeparam>
        /// <param name="src">original type of value source need to convert to</param>
        /// <param name="ci">[Optional] The culture info</param>
        /// <returns>value converted to in generic type</returns>
        /// <exception cref="System.FormatException">Error when converting type from source type (src) to dest type (T)</exception>
        public static T ConvertTo<T>(object src, CultureInfo ci = null) where T : struct, IConvertible, IComparable<T>
        {
            if (ci == null)
            {
                ci = CultureInfo.CurrentCulture; // default culture is the current formatting culture
            }

            // Convert.ChangeType throws OverflowException for out-of-range numbers,
            // InvalidCastException for non-IConvertible sources, and FormatException for
            // unparsable strings. A null source converted to a value type throws
            // InvalidCastException.
            return (T)Convert.ChangeType(src, typeof(T), ci);
        }
    }
}
