using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.Exception;
using TELVEVIO.CCW.MSP.Globalization;
using TELVEVIO.CCW.MSP.Validation.Base;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using TELVEVIO.CCW.MSP.XamlConfig.DataSourceLoader;
namespace TELVEVIO.CCW.MSP.ConfigDataDef {
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "ConfigDataDefinition")]
    [XmlRoot(Namespace = "ConfigDataDefinition", IsNullable = false)]
    public class Member {
        private string nameField;
        private MemberDataType dataTypeField;
        private string stringsIDField;
        private decimal maxField;
        private bool hiddenFieldSpecified;
        private decimal minField;
        private bool minFieldSpecified;
        private MemberHidden hiddenField;
        private bool maxFieldSpecified;
        private int bitNumberField;
        private bool bitNumberFieldSpecified;
        private string targetField;
        private int lowBitField;
        private bool lowBitFieldSpecified;
        private int hiBitField;
        private bool hiBitFieldSpecified;
        private string enumField;
        [XmlAttribute(DataType = "ID")]
        public string Name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }
        [XmlAttribute]
        public MemberDataType DataType {
            get {
                return dataTypeField;
            }
            set {
                dataTypeField = value;
            }
        }
        [XmlAttribute]
        public string StringsID {
            get {
                return stringsIDField;
            }
            set {
                stringsIDField = value;
            }
        }
        [XmlAttribute]
        public decimal Max {
            get {
                return maxField;
            }
            set {
                maxField = value;
            }
        }
        [XmlIgnore]
        public bool MaxSpecified {
            get {
                return maxFieldSpecified;
            }
            set {
                maxFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public decimal Min {
            get {
                return minField;
            }
            set {
                minField = value;
            }
        }
        [XmlIgnore]
        public bool MinSpecified {
            get {
                return minFieldSpecified;
            }
            set {
                minFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public MemberHidden Hidden {
            get {
                return hiddenField;
            }
            set {
                hiddenField = value;
            }
        }
        [XmlIgnore]
        public bool HiddenSpecified {
            get {
                return hiddenFieldSpecified;
            }
            set {
                hiddenFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public int BitNumber {
            get {
                return bitNumberField;
            }
            set {
                bitNumberField = value;
            }
        }
        [XmlIgnore]
        public bool BitNumberSpecified {
            get {
                return bitNumberFieldSpecified;
            }
            set {
                bitNumberFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public string Target {
            get {
                return targetField;
            }
            set {
                targetField = value;
            }
        }
        [XmlAttribute]
        public int LowBit {
            get {
                return lowBitField;
            }
            set {
                lowBitField = value;
            }
        }
        [XmlIgnore]
        public bool LowBitSpecified {
            get {
                return lowBitFieldSpecified;
            }
            set {
                lowBitFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public int HiBit {
            get {
                return hiBitField;
            }
            set {
                hiBitField = value;
            }
        }
        [XmlIgnore]
        public bool HiBitSpecified {
            get {
                return hiBitFieldSpecified;
            }
            set {
                hiBitFieldSpecified = value;
            }
        }
        [XmlAttribute]
        public string Enum {
            get {
                return enumField;
            }
            set {
                enumField = value;
            }
        }
    }
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "ConfigDataDefinition")]
    [XmlRoot(Namespace = "ConfigDataDefinition", ElementName = "ConfigDataDefinition", IsNullable = false)]
    public class ConfigDataDefinition : IConfigDataStrucValidator {
        private Member[] membersField;
        private ConfigDataDefinitionEnum[] enumsField;
        private string versionField;
        [XmlArrayItem("Member", IsNullable = false)]
        public Member[] Members {
            get {
                return membersField;
            }
            set {
                membersField = value;
            }
        }
        [XmlArrayItem("Enum", IsNullable = false)]
        public ConfigDataDefinitionEnum[] Enums {
            get {
                return enumsField;
            }
            set {
                enumsField = value;
            }
        }
        [XmlAttribute]
        public string Version {
            get {
                return versionField;
            }
            set {
                versionField = value;
            }
        }
        private IList<ValidationIssue> Issues {
            get;
            set;
        }
        private ICCWLogger Logger {
            get;
            set;
        }
        private string FilePath {
            get;
            set;
        }
        public IEnumerable<ValidationIssue> Validate(ICCWLogger logger, string file) {
            Logger = logger;
            Issues = new List<ValidationIssue>();
            FilePath = file;
            ConfigDataNameDataTypeDic.Clear();
            ConfigDataEnumIDList.Clear();
            if (Enums != null) {
                foreach (ConfigDataDefinitionEnum configEnum in Enums) {
                    ConfigDataEnumIDList.Add(configEnum.ID);
                }
            }

            if (Members != null) {
                //Member格式初步解析和验证
                foreach (Member member in Members) {
                    if (!ConfigDataNameDataTypeDic.TryAdd(member.Name, member.DataType)) {
                        string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_NameDuplicated_Error,
                            member.Name, FilePath);
                        string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_NameDuplicated_Solution,
                            member.Name);
                        AddValidationIssue(desc, solution);
                    }
                }

                foreach (Member member in Members) {
                    MemberValidate(member);
                }
            }

            return Issues.AsEnumerable();
        }

        private Dictionary<string, MemberDataType> ConfigDataNameDataTypeDic = new Dictionary<string, MemberDataType>();

        private List<string> ConfigDataEnumIDList = new List<string>();

        //Member数据格式结构验证  
        private Dictionary<MemberDataType, ConfigDataFormatConditon> ConfigDataStruFormatDic = new Dictionary<MemberDataType, ConfigDataFormatConditon>() {
            {MemberDataType.BIT, new ConfigDataFormatConditon(BitNumEnum.NeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.NoneMaxMinNeedExist, TargetEnum.NeedExist)},
            {MemberDataType.BITFIELD, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.BothLowHiBitNeedExist, MaxMinEnum.NoneMaxMinNeedExist, TargetEnum.NeedExist)},
            {MemberDataType.SINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.USINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.INT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.UINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.DINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.UDINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.BYTE, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.LINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.ULINT, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.WORD, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.DWORD, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.LWORD, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.REAL, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)},
            {MemberDataType.LREAL, new ConfigDataFormatConditon(BitNumEnum.NoNeedExist, HiLowBitEnum.NoneLowHiBitNeedExist, MaxMinEnum.MaxMinNeedIgore, TargetEnum.NoNeedExist)}
        };


        private void MemberValidate(Member mem) {
            MemberFormatValidate(mem);
            MemberTargetExistValidate(mem);
            MemberValueRangeValidate(mem);
            MemberEnumIDExistValidate(mem);
        }

        //Member 的数据结构有特定的规范，格式不对报错
        private void MemberFormatValidate(Member mem) {
            ConfigDataDefinition.ConfigDataFormatConditon condition;
            this.ConfigDataStruFormatDic.TryGetValue(mem.DataType, out condition);
            if (condition == null) {
                throw new ArgumentException("Can't find the condition by DataType.");
            }

            MemberFormatBitNumCheck(mem, condition);
            MemberFormatHiLowBitCheck(mem, condition);
            MemberFormatMaxMinCheck(mem, condition);
            MemberFormatTargetCheck(mem, condition);
        }

        private void MemberFormatBitNumCheck(Member mem, ConfigDataFormatConditon condition) {
            //验证BitNum
            string desc;
            string solution;
            if (!mem.BitNumberSpecified && condition.BitNumConditionEnum == BitNumEnum.NeedExist) {
                desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                    DataSourceLoaderResource.ConfigDataStrucRule_BitNumNotSpecified_Error, mem.Name, FilePath);
                solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                    DataSourceLoaderResource.ConfigDataStrucRule_BitNumNotSpecified_Solution, mem.Name);
                AddValidationIssue(desc, solution);
            }

            if (mem.BitNumberSpecified && condition.BitNumConditionEnum == BitNumEnum.NoNeedExist) {
                desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                    DataSourceLoaderResource.ConfigDataStrucRule_BitNumSpecified_Error, mem.Name, FilePath);
                solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                    DataSourceLoaderResource.ConfigDataStrucRule_BitNumSpecified_Solution, mem.Name);
                AddValidationIssue(desc, solution);
            }
        }

        private void MemberFormatHiLowBitCheck(Member mem, ConfigDataFormatConditon condition) {
            string desc;
            string solution;
            if (condition.HiLowBitConditionEnum == HiLowBitEnum.BothLowHiBitNeedExist) {
                if (!mem.LowBitSpecified || !mem.HiBitSpecified) {
                    desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                        DataSourceLoaderResource.ConfigDataStrucRule_HiLowBitSpecifiedNotAsPair_Error, mem.Name, FilePath);
                    solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                        DataSourceLoaderResource.ConfigDataStrucRule_HiLowBitSpecifiedNotAsPair_Solution, mem.Name);
                    AddValidationIssue(desc, solution);
                }
            }

            if (condition.HiLowBitConditionEnum == HiLowBitEnum.NoneLowHiBitNeedExist) {
                if (mem.LowBitSpecified || mem.HiBitSpecified) {
                    desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                        DataSourceLoaderResource.ConfigDataStrucRule_HiLowBitNotNeedSpecified_Error, mem.Name, FilePath);
                    solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                        DataSourceLoaderResource.ConfigDataStrucRule_HiLowBitNotNeedSpecified_Solution, mem.Name);
                    AddValidationIssue(desc, solution);
                }
            }
        }

        private void MemberFormatMaxMinCheck(Member mem, ConfigDataFormatConditon condition) {
            if (condition.MaxMinConditionEnum == MaxMinEnum.NoneMaxMinNeedExist) {
                if (mem.MaxSpecified || mem.MinSpecified) {
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                        DataSourceLoaderResource.ConfigDataStrucRule_MaxMinNoNeedSpecified_Error, mem.Name, FilePath);
                    string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                        DataSourceLoaderResource.ConfigDataStrucRule_MaxMinNoNeedSpecified_Solution, mem.Name);
                    AddValidationIssue(desc, solution);
                }
            }
        }

        private void MemberFormatTargetCheck(Member mem, ConfigDataFormatConditon condition) {
            string desc;
            string solution;
            if (string.IsNullOrWhiteSpace(mem.Target) && condition.TargetConditionEnum == TargetEnum.NeedExist) {
                desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                    DataSourceLoaderResource.ConfigDataStrucRule_TargetNotSpecified_Error, mem.Name, FilePath);
                solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                    DataSourceLoaderResource.ConfigDataStrucRule_TargetNotSpecified_Solution, mem.Name);
                AddValidationIssue(desc, solution);
            }

            if (!string.IsNullOrWhiteSpace(mem.Target) && condition.TargetConditionEnum == TargetEnum.NoNeedExist) {
                desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueDesc,
                    DataSourceLoaderResource.ConfigDataStrucRule_TargetSpecified_Error, mem.Name, FilePath);
                solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRuleIssueSolution,
                    DataSourceLoaderResource.ConfigDataStrucRule_TargetSpecified_Solution, mem.Name);
                AddValidationIssue(desc, solution);
            }
        }

        //Member的Target要存在
        private void MemberTargetExistValidate(Member mem) {
            if (mem.DataType == MemberDataType.BIT || mem.DataType == MemberDataType.BITFIELD) {
                if (!string.IsNullOrWhiteSpace(mem.Target)) {
                    if (!ConfigDataNameDataTypeDic.ContainsKey(mem.Target)) {
                        string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_TargetMemNotSpecified_Error,
                            mem.Target, mem.Name, FilePath);
                        string solution =
                            string.Format(
                                DataSourceLoaderResource.ConfigDataStrucRule_TargetMemNotSpecified_Solution,
                                mem.Target);
                        AddValidationIssue(desc, solution);
                    }
                    else if (IsBitMember(mem.Target)) {
                        string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_TargetMemIsBit_Error,
                            mem.Target, mem.Name, FilePath);
                        string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_TargetMemIsBit_Solution,
                            mem.Name);
                        AddValidationIssue(desc, solution);
                    }
                }
            }
        }

        //A BIT or BITFIELD member holds no bits of its own, so no Target may name one
        private bool IsBitMember(string name) {
            MemberDataType type;
            return ConfigDataNameDataTypeDic.TryGetValue(name, out type) &&
                (type == MemberDataType.BIT || type == MemberDataType.BITFIELD);
        }

        //Member的Enum定义要存在
        private void MemberEnumIDExistValidate(Member mem) {
            if (!string.IsNullOrWhiteSpace(mem.Enum)) {
                if (!ConfigDataEnumIDList.Contains(mem.Enum)) {
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_EnumNotSpecified_Error,
                        mem.Enum, mem.Name, FilePath);
                    string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_EnumNotSpecified_Solution,
                        mem.Enum, mem.Name);
                    AddValidationIssue(desc, solution);
                }
            }
        }

        #region Member的数值范围验证

        private void MemberValueRangeValidate(Member mem) {
            if (mem.DataType == MemberDataType.BIT) {
                BitMemValueValidate(mem);
            }
            else if (mem.DataType == MemberDataType.BITFIELD) {
                BitFieldMemValueValidate(mem);
            }
            else {
                MinMaxElementValueValidate(mem);
            }
        }

        private void BitMemValueValidate(Member mem) {
            if (mem.Target != null && ConfigDataNameDataTypeDic.ContainsKey(mem.Target) && !IsBitMember(mem.Target)) {
                MemberDataType type;
                this.ConfigDataNameDataTypeDic.TryGetValue(mem.Target, out type);
                int maxBitNumberValue = GetMaxBitNumberValue(type);
                if (mem.BitNumber > maxBitNumberValue) {
                    string dataTypeName = Enum.GetName(typeof(MemberDataType), mem.DataType);
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_BitNumGreaterThanMax_Error,
                        mem.Name, dataTypeName, FilePath);
                    string solution =
                        string.Format(
                            DataSourceLoaderResource.ConfigDataStrucRule_BitNumGreaterThanMax_Solution, mem.Name,
                            maxBitNumberValue);
                    AddValidationIssue(desc, solution);
                }
            }
        }

        private void BitFieldMemValueValidate(Member mem) {
            if (mem.Target != null && mem.HiBitSpecified && mem.LowBitSpecified &&
                ConfigDataNameDataTypeDic.ContainsKey(mem.Target) && !IsBitMember(mem.Target)) {
                MemberDataType type;
                ConfigDataNameDataTypeDic.TryGetValue(mem.Target, out type);
                int maxBitNumberValue = GetMaxBitNumberValue(type);
                if (mem.HiBit > maxBitNumberValue) {
                    string dataTypeName = Enum.GetName(typeof(MemberDataType), mem.DataType);
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_HiBitGreaterThanMax_Error,
                        mem.Name, dataTypeName, FilePath);
                    string solution =
                        string.Format(DataSourceLoaderResource.ConfigDataStrucRule_HiBitGreaterThanMax_Solution,
                            mem.Name,
                            maxBitNumberValue);
                    AddValidationIssue(desc, solution);
                }

                if (mem.LowBit > maxBitNumberValue) {
                    string dataTypeName = Enum.GetName(typeof(MemberDataType), mem.DataType);
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_LowBitGreaterThanMax_Error,
                        mem.Name, dataTypeName, FilePath);
                    string solution =
                        string.Format(DataSourceLoaderResource.ConfigDataStrucRule_LowBitGreaterThanMax_Solution,
                            mem.Name,
                            maxBitNumberValue);
                    AddValidationIssue(desc, solution);
                }

                if (mem.HiBit < mem.LowBit) {
                    string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_HiBitSmallerThanLowBit_Error,
                        mem.Name, FilePath);
                    string solution =
                        string.Format(DataSourceLoaderResource.ConfigDataStrucRule_HiBitSmallerThanLowBit_Solution,
                            mem.Name);
                    AddValidationIssue(desc, solution);
                }
            }
        }

        private void MinMaxElementValueValidate(Member mem) {
            decimal maxValue = decimal.MaxValue;
            decimal minValue = decimal.MinValue;
            try {
                maxValue = (decimal) ConfigDataUtility.GetMaxValue(GetValueType(mem.DataType));
                minValue = (decimal) ConfigDataUtility.GetMinValue(GetValueType(mem.DataType));
            }
            catch (OverflowException) { }

            if ((mem.MaxSpecified && mem.Max < minValue) || mem.Max > maxValue) {
                string dataTypeName = Enum.GetName(typeof(MemberDataType), mem.DataType);
                string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MaxOutOfRange_Error, mem.Name,
                    dataTypeName, FilePath);
                string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MaxOutOfRange_Solution,
                    mem.Name, minValue,
                    maxValue);
                AddValidationIssue(desc, solution);
            }

            if ((mem.MinSpecified && mem.Min < minValue) || mem.Min > maxValue) {
                string dataTypeName = Enum.GetName(typeof(MemberDataType), mem.DataType);
                string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MinOutOfRange_Error, mem.Name,
                    dataTypeName, FilePath);
                string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MinOutOfRange_Solution,
                    mem.Name,
                    minValue, maxValue);
                AddValidationIssue(desc, solution);
            }

            if (mem.MaxSpecified && mem.MinSpecified && mem.Min > mem.Max) {
                string desc = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MinGreaterMax_Error,
                    mem.Name, FilePath);
                string solution = string.Format(DataSourceLoaderResource.ConfigDataStrucRule_MinGreaterMax_Solution,
                    mem.Name);
                AddValidationIssue(desc, solution);
            }
        }

        #endregion

        public int GetMaxBitNumberValue(MemberDataType type) {
            return ConfigDataUtility.GetSize(GetValueType(type)) * 8 - 1;
        }

        private Type GetValueType(MemberDataType type) {
            switch (type) {
                case MemberDataType.SINT:
                    return typeof(sbyte);
                case MemberDataType.BYTE:
                case MemberDataType.USINT:
                    return typeof(byte);
                case MemberDataType.INT:
                    return typeof(Int16);
                case MemberDataType.UINT:
                case MemberDataType.WORD:
                    return typeof(UInt16);
                case MemberDataType.DINT:
                    return typeof(int);
                case MemberDataType.UDINT:
                case MemberDataType.DWORD:
                    return typeof(uint);
                case MemberDataType.LINT:
                    return typeof(Int64);
                case MemberDataType.ULINT:
                case MemberDataType.LWORD:
                    return typeof(UInt64);
                case MemberDataType.REAL:
                    return typeof(float);
                case MemberDataType.LREAL:
                    return typeof(double);
                default:
                    throw new ArgumentException("Never happen case.");
            }
        }

        private void AddValidationIssue(string desc, string solution) {
            string issueTitle = DataSourceLoaderResource.ConfigDataStructureRuleIssueTile;
            ValidationIssue validationIssue = new ValidationIssue(issueTitle, desc, solution,
                ValidationIssueLevel.Error);
            Issues.Add(validationIssue);
            if (Logger != null) {
                string log = issueTitle + " --> fail message: " + desc;
                Logger.Error(log);
            }
        }

        private enum BitNumEnum {
            NeedExist,
            NoNeedExist
        }

        private enum HiLowBitEnum {
            NoneLowHiBitNeedExist,
            BothLowHiBitNeedExist
        }

        private enum MaxMinEnum {
            NoneMaxMinNeedExist,
            MaxMinNeedIgore
        }

        private enum TargetEnum {
            NeedExist,
            NoNeedExist
        }

        private class ConfigDataFormatConditon {
            public BitNumEnum BitNumConditionEnum { get; private set; }
            public HiLowBitEnum HiLowBitConditionEnum { get; private set; }
            public MaxMinEnum MaxMinConditionEnum { get; private set; }
            public TargetEnum TargetConditionEnum { get; private set; }

            public ConfigDataFormatConditon(BitNumEnum bitNumCondition, HiLowBitEnum hiLowBitCondition,
                MaxMinEnum maxMinCondition, TargetEnum targetCondition) {
                BitNumConditionEnum = bitNumCondition;
                HiLowBitConditionEnum = hiLowBitCondition;
                MaxMinConditionEnum = maxMinCondition;
                TargetConditionEnum = targetCondition;
            }
        }
    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [XmlType(AnonymousType=true, Namespace="ConfigDataDefinition")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class ConfigDataDefinitionEnum 
    {
        
        private ConfigDataDefinitionEnumValue[] valueField;
        
        private string idField;
        
        [XmlElement("Value", IsNullable=true)]
        public ConfigDataDefinitionEnumValue[] Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [XmlAttribute(DataType="ID")]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }
}
