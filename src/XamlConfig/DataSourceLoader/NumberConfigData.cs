using System;
using System.Collections.Generic;
using System.Linq;
using TELVEVIO.CCW.MSP.ConfigDataDef;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// The Kernel class of numbers
    /// </summary>
	internal class NumberConfigData<T> : TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader.ConfigData
		where T : struct, IConvertible, IComparable<T>
    {
		/// <summary>
		/// The field of Value
		/// </summary>
		protected T NumberValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumberConfigData{T}"/> class.
		/// </summary>
		/// <param name="configBuff">The configuration data buffer</param>
		/// <param name="cfgDataMember">The config data member</param>
		/// <param name="offset">The byte offset of data</param>
		/// <param name="enumItems">The enum items</param>
		/// <param name="dirtyAction">The action to dirty the total config data file</param>
		public NumberConfigData(byte[] configBuff, Member cfgDataMember, uint offset, IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction)
            : base(Type.GetTypeCode(typeof(T)), configBuff, cfgDataMember, offset, enumItems, dirtyAction)
		{
			// whether the inner type of T is supported in MSP e*XML configuration 
			if (!ConfigDataUtility.IsSupportedType(typeof(T)))
			{
			    throw new TELVEVIO.CCW.MSP.Exception.XamlConfigDataStructException(string.Format(
			        TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlConfigDataTypeNotSupportMessage, typeof(T)));
			}

			// common settings
			if (!cfgDataMember.MinSpecified)
            {
                // Without Min or Max in the schema the range falls back to the full range of T, so
                // only the enum list or the type itself limits the value.
                MinValue = ConfigDataUtility.GetMinValue<T>();
            }
            else
            {
                MinValue = ConfigDataUtility.ConvertTo<T>(cfgDataMember.Min.ToString());
            }
            if (!cfgDataMember.MaxSpecified)
            {
                MaxValue = ConfigDataUtility.GetMaxValue<T>();
            }
            else
            {
                MaxValue = ConfigDataUtility.ConvertTo<T>(cfgDataMember.Max.ToString());
            }

			// initialize inner value
			InitializeInnerValue();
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
                    this.InnerMask = ConfigDataUtility.CreateMask(typeof(T));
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
                return NumberValue;
            }
            set
            {
                // Setting goes through the base so that the overridden UpdateInnerValue decides
                // whether anything changed before the buffer is written.
                base.Value = value;
            }
        }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        /// <value>
        /// The min value.
        /// </value>
        protected T MinValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        /// <value>
        /// The max value.
        /// </value>
        protected T MaxValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the length of the data.
        /// </summary>
		/// <value>
		/// The length of the data.
		/// </value>
		public override uint ByteSize
		{
			get { return (uint)(ConfigDataUtility.GetSize(typeof(T))); }
		}

        /// <summary>
        /// Gets the max value.
        /// </summary>
        public override object Max
        {
            get { return MaxValue; }
        }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        public override object Min
        {
            get { return MinValue; }
        }

        /// <summary>
		/// Updates the value.
		/// </summary>
		/// <param name="notifyOnly">if set to <c>true</c> if for notify only.</param>
		public override void UpdateValue(bool notifyOnly)
		{
			if (false == notifyOnly)
			{
				if (null == ConfigBuff)
				{
					return;
				}

				// Every byte of T is first cleared under the mask and then refilled from the new
				// value, so bits outside the mask keep their stored content. Example: for a 2-byte
				// T at offset 4, bytes 4 and 5 are rewritten.
				byte[] mask = ConfigDataUtility.CreateMask(typeof(T));
                byte[] bytes = ConfigDataUtility.ConvertToByteArray<T>(NumberValue);
				for (int i = 0; i < bytes.Length; ++i)
				{
					ConfigBuff[ByteOffset + i] = (byte)(ConfigBuff[ByteOffset + i] & (~mask[i]));
					ConfigBuff[ByteOffset + i] = (byte)(ConfigBuff[ByteOffset + i] | (bytes[i] & mask[i]));
				}
			}

			// Passing true here stops the base from writing again; it only marks the file modified
			// and raises the change notice.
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
            T old = NumberValue;

            // Null means "reload from the buffer": the value is read back and false is returned,
            // so nothing gets written.
            if (null == newVal)
            {
                InitializeInnerValue();
                base.UpdateInnerValue(null);
                return false;
            }

            try
            {
                NumberValue = ConfigDataUtility.ConvertTo<T>(newVal);
            }
            catch (System.Exception ex)
            {
                // Text that cannot be parsed is dropped and the old value is pushed through the
                // setter again to refresh the view; any other conversion error, such as overflow,
                // still propagates.
                if (ex is FormatException)
                {
                    base.Value = old;
                    return false;
                }
                else
                {
                    throw;
                }
            }

            // An equal value returns false so that setting the same number neither marks the file
            // modified nor raises a change notice.
            if (old.Equals(NumberValue))
            {
                return false;
            }

            return true;
		}

        public override string Validate()
        {
            if (Hidden)
            {
                return null;
            }

            // An enum list replaces the Min/Max check entirely: a member with enum items is judged
            // only on membership.
            T curVal = ConfigDataUtility.ConvertTo<T>(this.Value);
            if (IsEnum)
            {
                if (!EnumItems.Where(enumItem => 
                    0 == curVal.CompareTo(ConfigDataUtility.ConvertTo<T>(enumItem.Value))).Any())
                {
                    string validValues = XamlEnum.GetValidDisplayValue(EnumItems);
                    return string.Format(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.MSPValidationInvalidEnumValue, validValues);
                }
            }
            else
            {
                if (curVal.CompareTo(MinValue) < 0 || curVal.CompareTo(MaxValue) > 0)
                {
                    return string.Format(TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.MSPValidationInvalidRangeMessage, 
                        MinValue, MaxValue);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the child data source.
        /// </summary>
        /// <param name="cfgDataMember">The configuration data member.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="enumItems">The enum items.</param>
        /// <param name="dirtyAction">The dirty action.</param>
        /// <returns></returns>
        public override TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlDataSource CreateChildDataSource(Member cfgDataMember, uint offset,
            IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction)
        {
            if (null == cfgDataMember)
            {
                return null;
            }

            // Only Bit and BitField members become children; they share this member's buffer and
            // byte offset, and any other type yields null.
            switch ((TELVEVIO.CCW.MSP.XamlConfig.Base.DataType)System.Enum.Parse(typeof(
                TELVEVIO.CCW.MSP.XamlConfig.Base.DataType), cfgDataMember.DataType.ToString()))
            {
                case TELVEVIO.CCW.MSP.XamlConfig.Base.DataType.Bit:
                    return new BitConfigData<T>(ConfigBuff, cfgDataMember, ByteOffset, enumItems, dirtyAction);
                case TELVEVIO.CCW.MSP.XamlConfig.Base.DataType.BitField:
                    return new BitFieldConfigData<T>(ConfigBuff, cfgDataMember, ByteOffset, enumItems, dirtyAction);
            }

            return null;
        }

		/// <summary>
		/// Initializes the inner value.
		/// </summary>
		private void InitializeInnerValue()
		{
			// The buffer must hold the whole of T from ByteOffset on. Example: a 4-byte T at
			// offset 10 needs at least 14 bytes.
			if (null == ConfigBuff ||
				ConfigBuff.Length < ByteOffset + ConfigDataUtility.GetSize(typeof(T)))
			{
				// Cannot reading the specified length from the start indexed buffer
				throw new Exception.XamlConfigDataStructException(string.Format(
					TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlDataSourceConfigBufSmallMessage, 
					(null == ConfigBuff) ? 0 : ConfigBuff.Length, ByteOffset + ConfigDataUtility.GetSize(typeof(T))));
			}

			T value = default(T);
			try
			{
				//Get the value from the byte array
				value = ConfigDataUtility.ConvertFromByteArray<T>(ConfigBuff, (int)(ByteOffset), 0);
			}
			catch (System.Exception ex)
			{
			    throw new Exception.XamlConfigDataStructException(string.Format(
			        TELVEVIO.CCW.MSP.Globalization.ModuleMSPRes.XamlDataSourceDefConfigErrorMessage, ByteOffset), ex);
			}

			NumberValue = value;
		}
	}
}
