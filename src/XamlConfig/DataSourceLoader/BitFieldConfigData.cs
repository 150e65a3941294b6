using System;
using System.Collections.Generic;
using TELVEVIO.CCW.MSP.ConfigDataDef;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
	/// <summary>
	/// The Kernel class of BitField
	/// </summary>
	internal class BitFieldConfigData<T> : NumberConfigData<T>
		where T : struct, IConvertible, IComparable<T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BitFieldConfigData&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="configBuff">The configuration data buffer</param>
		/// <param name="cfgDataMember">The config data member</param>
		/// <param name="offset">The byte offset of data </param>
		/// <param name="enumItems">The enum items</param>
		/// <param name="dirtyAction">The action to dirty the total config data file</param>
		public BitFieldConfigData(byte[] configBuff, Member cfgDataMember, uint offset, IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction) : 
            base(configBuff, cfgDataMember, offset, enumItems, dirtyAction)
		{
            LowBit = (ushort)(cfgDataMember.LowBit);
            HiBit = (ushort)(cfgDataMember.HiBit);

			InitializeInnerValue();
		}

		/// <summary>
		/// Gets the bit start number.
		/// </summary>
		/// <value>
		/// The bit start number.
		/// </value>
        public ushort LowBit
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the bit hightest number.
		/// </summary>
		/// <value>
		/// The bit end number.
		/// </value>
        public ushort HiBit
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
                    this.InnerMask = ConfigDataUtility.CreateMask(typeof(T), LowBit, HiBit);
				}

				return this.InnerMask;
			}
		}

        public override void UpdateValue(bool notifyOnly)
        {
            if (!notifyOnly)
            {
                // Only the bytes from LowBit's byte through HiBit's byte are rewritten; the field
                // value is shifted up by LowBit so it lines up with the mask.
                byte[] mask = ConfigDataUtility.CreateMask(typeof(T), LowBit, HiBit);
                byte[] bytes = ConfigDataUtility.ConvertToByteArray<T>(ConfigDataUtility.LeftShift<T>(NumberValue, this.LowBit));
                for (int i = LowBit / DigitsOfByte; i <= HiBit / DigitsOfByte; ++i)
                {
                    ConfigBuff[ByteOffset + i] = (byte)(ConfigBuff[ByteOffset + i] & (~mask[i]));
                    ConfigBuff[ByteOffset + i] = (byte)(ConfigBuff[ByteOffset + i] | (bytes[i] & mask[i]));
                }
            }

            base.UpdateValue(true);
        }

        protected override bool UpdateInnerValue(object newVal)
        {
            // On null the base reloads the whole number and returns false; the field is then read
            // back from the buffer over it, so the field is what stays.
            bool updated = base.UpdateInnerValue(newVal);
            if (null == newVal)
            {
                InitializeInnerValue();
            }

            return updated;
        }

        /// <summary>
        /// Initializes the inner value.
        /// </summary>
		private void InitializeInnerValue()
		{
            int size = ConfigDataUtility.GetSize(typeof(T));

            if (LowBit > HiBit)
            {
                throw new Exception.XamlConfigDataStructException(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlConfigDataLowBitLargeHiBitMessage);
            }

            // HiBit must fall inside T. Example: a 2-byte T allows HiBit up to 15, since 15 / 8 =
            // 1 is below 2.
            if ((size) <= (HiBit / DigitsOfByte))
            {
                throw new Exception.XamlConfigDataStructException(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlConfigDataHiBitOutRangeMessage);
            }

			// The masking works on a copy, so loading the field never changes the shared buffer.
			byte[] maskedBuff = new byte[0];
            Array.Resize<byte>(ref maskedBuff, ConfigBuff.Length);
			Array.Copy(ConfigBuff, maskedBuff, ConfigBuff.Length);
			for (int i = 0; i < ConfigDataUtility.GetSize(typeof(T)); ++i)
			{
                maskedBuff[ByteOffset + i] = (byte)(maskedBuff[ByteOffset + i] & this.Mask[i]);
			}

            T value = ConfigDataUtility.ConvertFromByteArray<T>(maskedBuff, (int)(ByteOffset), 0);

            // Masked bits are shifted down by LowBit so the value starts at zero. Example: bits 4
            // to 6 holding 0x50 give 5.
            this.NumberValue = ConfigDataUtility.RightShift<T>(value, LowBit);
		}
	}
}
