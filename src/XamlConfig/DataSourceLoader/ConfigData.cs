using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using TELVEVIO.CCW.MSP.ConfigDataDef;

namespace TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader
{
    /// <summary>
    /// The base class of the config data sources
    /// </summary>
	internal class ConfigData : TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlDataSource, INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// The number of digits of byte
		/// </summary>
		protected const int DigitsOfByte = 8;
		/// <summary>
		/// The action to dirty the total config data file
		/// </summary>
		protected Action ChangeDirtyFlagAction = null;
		/// <summary>
		/// The config data buffer
		/// </summary>
		protected byte[] ConfigBuff = null;
		/// <summary>
		/// The inner mask
		/// </summary>
		protected byte[] InnerMask = null;
		/// <summary>
		/// The inner type code
		/// </summary>
        protected TypeCode InnerTypeCode = TypeCode.Empty;

        /// <summary>
        /// The inner value
        /// </summary>
        private object InnerValue = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigData" /> class.
		/// </summary>
		/// <param name="typeCode">The type code</param>
		/// <param name="configBuff">The config buffer</param>
		/// <param name="cfgDataMember">The config data link object</param>
		/// <param name="offset">The start byte offset</param>
		/// <param name="enumItems">The enum items</param>
		/// <param name="dirtyAction">The action to dirty the total config data file</param>
		public ConfigData(TypeCode typeCode, byte[] configBuff, Member cfgDataMember, uint offset, IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction)
		{
			// The buffer is shared with every member read from it, and all reads and writes index
			// into it at ByteOffset, so it must be present before anything else is set.
			if (null == configBuff)
			{
				throw new ArgumentNullException("Default value is absent");
			}

			if (null == cfgDataMember)
			{
				throw new ArgumentNullException("cfgDtaMember is null");
			}

			// Enum items are required only when the schema names an enum; otherwise a null list is
			// accepted and IsEnum stays false.
			if (!string.IsNullOrWhiteSpace(cfgDataMember.Enum))
			{
				if (null == enumItems)
				{
					throw new ArgumentNullException("enumItems can't be null");
				}
			}
			
			this.Name = cfgDataMember.Name;
			// The schema data type is mapped by name, so every member of the schema enum needs a
			// same-named member in DataType or Enum.Parse throws.
			this.DataType = (TELVEVIO.CCW.MSP.XamlConfig.Base.DataType)System.Enum.Parse(typeof(TELVEVIO.CCW.MSP.XamlConfig.Base.DataType), cfgDataMember.DataType.ToString());
			this.InnerTypeCode = typeCode;
			this.ByteOffset = offset;
			EnumItems = enumItems;
			ConfigBuff = configBuff;
            // An unspecified Hidden attribute counts as not hidden; the enum name is parsed as a
            // bool, so its members must read "True" or "False".
            MemberHidden hidden = cfgDataMember.HiddenSpecified ? cfgDataMember.Hidden : MemberHidden.False;
            Hidden = bool.Parse(hidden.ToString());
			ChangeDirtyFlagAction = dirtyAction;
		}

		/// <summary>
		/// Gets the mask.
		/// </summary>
		/// <value>
		/// The mask.
		/// </value>
		protected internal virtual byte[] Mask
		{
			get { return this.InnerMask; }
		}

		/// <summary>
		/// Gets a value indicating whether this ConfigDataMember is enum value.
		/// </summary>
		/// <value>
		/// <c>true</c> if is enum value; otherwise, <c>false</c>.
		/// </value>
		protected bool IsEnum
		{
			get { return (null != EnumItems) && (0 != EnumItems.Count()); }
		}

		/// <summary>
		/// Gets the byte offset of the data.
		/// </summary>
		/// <value>
		/// The byte offset of the data.
		/// </value>
		public uint ByteOffset
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="ConfigData" /> is hidden.
		/// </summary>
		/// <value>
		///   <c>true</c> if the data is hidden; otherwise, <c>false</c>.
		/// </value>
		public bool Hidden
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the name of the settings file member.
		/// </summary>
		/// <value>
		/// The name of the settings file member.
		/// </value>
		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the length. 
		/// </summary>
		/// <value>
		/// The default length.
		/// </value>
		public virtual uint ByteSize
		{
			get { return 0; }
		}


		/// <summary>
		/// Gets the associated enum items.
		/// </summary>
		/// <value>
		/// The associated enum items.
		/// </value>
		public IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> EnumItems
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <value>
		/// The type of the data.
		/// </value>
		public TELVEVIO.CCW.MSP.XamlConfig.Base.DataType DataType
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public virtual object Value
		{
			get
			{
				return this.InnerValue;
			}
            set
            {
                // The buffer is written and listeners notified only when the inner value actually
                // changed; a null or rejected value leaves the buffer untouched.
                if (UpdateInnerValue(value))
                {
                    UpdateValue(false);
                }
            }
		}

		/// <summary>
		/// Changes the dirty state.
		/// </summary>
		protected void ChangeDirtyState()
		{
			Action changedDirtyHandler = null;
			// The handler is copied into a local before the null check and the call, so the check
			// and the call see the same delegate.
			Interlocked.Exchange(ref changedDirtyHandler, this.ChangeDirtyFlagAction);
			if (null != changedDirtyHandler)
			{
				changedDirtyHandler();
			}
		}

        /// <summary>
        /// Gets the type code of the current DataSource
        /// </summary>
        public System.TypeCode DataTypeCode
        {
            get { return InnerTypeCode; }
        }

		/// <summary>
		/// Called when [property changed].
		/// </summary>
		/// <param name="info">The info.</param>
        protected void OnPropertyChanged(String info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

		/// <summary>
		/// Updates the inner value.
		/// </summary>
		/// <param name="newVal">The new value.</param>
		/// <returns>
		/// If update the real value successfully, return true; otherwise return false
		/// </returns>
		protected virtual bool UpdateInnerValue(object newVal)
		{
            if (null == newVal)
            {
                return false;
            }

            InnerValue = newVal;
            return true;
		}

        /// <summary>
        /// Creates the child data source.
        /// </summary>
        /// <param name="cfgDataMember">The configuration data member.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="enumItems">The enum items.</param>
        /// <param name="dirtyAction">The dirty action.</param>
        /// <returns></returns>
        public virtual TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlDataSource CreateChildDataSource(Member cfgDataMember, uint offset,
            IEnumerable<TELVEVIO.CCW.MSP.XamlConfig.Base.IXamlEnum> enumItems, Action dirtyAction)
        {
            return null;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
		/// Updates the value.
		/// </summary>
		/// <param name="notifyOnly">if set to <c>true</c> if for notify only.</param>
		public virtual void UpdateValue(bool notifyOnly)
		{
            // Passing null lets a derived class reload its value from the buffer, and the base
            // keeps its last value on null, so this step never clears it.
            UpdateInnerValue(null);
			ChangeDirtyState();
            OnPropertyChanged("Value");
		}

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <returns></returns>
        public virtual string Validate()
        {
            return null;
        }

        /// <summary>
        /// Gets the max value.
        /// </summary>
        public virtual object Max
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the min value.
        /// </summary>
        public virtual object Min
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get 
            { 
                // Only "Value" is validated, so a binding error shows up solely on the Value
                // property; an empty Validate result means the value is valid.
                if (propertyName.Equals("Value"))
                {
                    return Validate();
                }


                return null;
            }
        }

        public string Error
        {
            get { return null;}
        }
    }
}
