using System;
using System.Collections.Generic;
using TELVEVIO.CCW.MSP.ConfigDataDef;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
	/// <summary>
	/// The Kernel class of Bit
	/// </summary>
	internal class BitConfigData<T> : NumberConfigData<T>
		where T : struct, IConvertible, IComparable<T>
	{
		/// <summary>
		/// The bit value
		/// </summary>
		private bool InnerValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="BitConfigData&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="configBuff">The configuration data buffer</param>
		/// <param name="cfgDataMember">The config data member</param>
		/// <param name="offset">The byte offset of data </param>
		/// <param name="enumItems">The enum items</param>
		/// <param name="dirtyAction">The action to dirty the total config data file</param>
		public BitConfigData(byte[] configBuff, Member cfgDataMember, uint offset, IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction) : 
            base(configBuff, cfgDataMember, offset, enumItems, dirtyAction)
		{
            // The bit number counts from the least significant bit of the whole T at ByteOffset,
            // not within one byte.
            BitNumber = (ushort)(cfgDataMember.BitNumber);

			// This runs after the base constructor has read the full number, so the bool is filled
			// only once BitNumber is known.
			InitializeInnerValue();
		}

		/// <summary>
		/// Gets the bit number.
		/// </summary>
		/// <value>
		/// The bit number.
		/// </value>
        public ushort BitNumber
		{
			get;
			private set;
		}

        /// <summary>
        /// Gets the mask.
        /// </summary>
        /// <value>
        /// The mask.
        /// </value>
		protected internal override byte[] Mask
		{
			get
			{
				if (null == this.InnerMask)
				{
                    this.InnerMask = ConfigDataUtility.CreateMask(typeof(T), BitNumber, BitNumber);
				}

				return this.InnerMask;
			}
		}

        /// <summary>
        /// Gets or sets the Value.
        /// </summary>
		/// <value>
		/// The Value.
		/// </value>
		public override object Value
		{
			get
			{
				return this.InnerValue;
			}
			set
			{
                base.Value = value;
			}
		}

		/// <summary>
		/// Determines whether the new value is a bool value.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>
		/// 	<c>true</c> if [is bool value] [the specified new val]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsBoolValue(string newValue)
		{
			// True
            if (string.Equals(newValue, bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // False
            if (string.Equals(newValue, bool.FalseString, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Maybe not the case of "true" or "false"
            if (string.Equals(newValue, "0", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.Equals(newValue, "1", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;

        }

		/// <summary>
		/// Gets the bool value of the new value.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <returns>
		/// 	<c>true</c> if the new value means true; otherwise, <c>false</c>.
		/// </returns>
		private bool GetBoolValue(string newValue)
		{
            if (string.Equals(newValue, bool.TrueString, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(newValue, "1", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.Equals(newValue, bool.FalseString, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(newValue, "0", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return false;
        }

		/// <summary>
		/// Updates the value.
		/// </summary>
		/// <param name="notifyOnly">if set to <c>true</c> if for notify only.</param>
		public override void UpdateValue(bool notifyOnly)
		{
			if (null == ConfigBuff)
			{
				return;
			}

			if (!notifyOnly)
			{
                byte[] mask = ConfigDataUtility.CreateMask(typeof(T), BitNumber, BitNumber);
                 
                // Only the byte holding the bit is touched. Example: bit 11 sits in byte 11 / 8 =
                // 1, at position 11 % 8 = 3 in that byte.
                int maskIndex = BitNumber / DigitsOfByte;
                if (InnerValue)
                {
                    ConfigBuff[ByteOffset + maskIndex]
                        = (byte)(ConfigBuff[ByteOffset + maskIndex] | mask[maskIndex]);
                }
                else
                {
                    ConfigBuff[ByteOffset + maskIndex]
                        = (byte)(ConfigBuff[ByteOffset + maskIndex] & (~mask[maskIndex]));
                }
			}

			base.UpdateValue(true);
		}

		/// <summary>
		/// Updates the inner value.
		/// </summary>
		/// <param name="newVal">The new value.</param>
		/// <returns>
		/// If update the real value successfully, return true; otherwise return false
		/// </returns>
        protected override bool UpdateInnerValue(object newVal)
        {
            // The bit keeps its own bool field; the base number field is not changed by these
            // setters, so Value and writes use only this bool.
            bool old = InnerValue;

            if (null == newVal)
            {
                InitializeInnerValue();
                base.UpdateInnerValue(null);
                return false;
            }

            if (newVal is bool)
            {
                InnerValue = (bool)newVal;
            }
            else if (newVal is string)
            {
                string strVal = newVal as string;
                if (string.IsNullOrWhiteSpace(strVal))
                {
                    throw new TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.MSPValidationIncorrectFormat);
                }

                // "true"/"false" in any letter case and "0"/"1" are handled here; any other text
                // goes to the general converter, which may throw.
                InnerValue = IsBoolValue(strVal) ?
                    GetBoolValue(strVal) : ConfigDataUtility.ConvertTo<bool>(newVal);
            }
            else if (newVal.GetType().IsValueType)
            {
                InnerValue = ConfigDataUtility.ConvertTo<bool>(newVal);
            }
            else
            {
                throw new TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.MSPValidationIncorrectFormat);
            }

            // Returning whether the bool flipped means writing the same state again leaves the
            // buffer and the dirty flag as they were.
            return old != InnerValue;
        }

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <returns></returns>
        public override string Validate()
        {
            return null;
        }

        /// <summary>
        /// Initializes the inner value.
        /// </summary>
		private void InitializeInnerValue()
		{
            int allBitLength = ConfigDataUtility.GetSize(typeof(T)) * DigitsOfByte;
            int byteIndex = (int)(ByteOffset + BitNumber / DigitsOfByte);

            // A bit number past the width of T is rejected. Example: a 2-byte T allows bits 0
            // through 15.
            if ((allBitLength - 1) < BitNumber)
            {
                throw new Exception.XamlConfigDataStructException(
                    string.Format(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlDataSourceBitNumOutRangeMessage, allBitLength));
            }

            if (null == ConfigBuff || ConfigBuff.Length < (byteIndex + 1))
            {
            	throw new Exception.XamlConfigDataStructException(string.Format(
					TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlDataSourceConfigBufSmallMessage,
                    (null == ConfigBuff)? 0 : ConfigBuff.Length, byteIndex + 1));
            }

            int bitIndex = BitNumber % DigitsOfByte;
            // The bit is read straight from its byte, shifted down by its position within that
            // byte.
            InnerValue = ((ConfigBuff[byteIndex] >> bitIndex) & 1) == 1;
		}
	}
}
