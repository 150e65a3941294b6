/*
 * Binds the data sources of one definition to a copy of a fixed buffer and checks reading, editing
 * and the range and enum messages. xUnit makes a new instance per test, so file, accessor, texts
 * and dirtyCount start fresh; Load counts dirty calls, and Check reads the IDataErrorInfo message
 * for Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using TELVEVIO.CCW.MSP.Exception;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using Xunit;

namespace TELVEVIO.CCW.MSP.XamlConfig.Tests
{
    public class DataSourceTests
    {
        private const string Members =
            "<Member Name=\"S\" DataType=\"SINT\" />"
            + "<Member Name=\"Flags\" DataType=\"BYTE\" />"
            + "<Member Name=\"Enabled\" DataType=\"BIT\" Target=\"Flags\" BitNumber=\"0\" />"
            + "<Member Name=\"Level\" DataType=\"BITFIELD\" Target=\"Flags\" LowBit=\"4\" HiBit=\"6\" />"
            + "<Member Name=\"Speed\" DataType=\"INT\" Min=\"-100\" Max=\"100\" />"
            + "<Member Name=\"Mode\" DataType=\"UINT\" Enum=\"ModeEnum\" />"
            + "<Member Name=\"Secret\" DataType=\"WORD\" Hidden=\"True\" Max=\"10\" />"
            + "<Member Name=\"Count\" DataType=\"DINT\" />"
            + "<Member Name=\"Gain\" DataType=\"REAL\" />"
            + "<Member Name=\"Big\" DataType=\"LINT\" />"
            + "<Member Name=\"Ratio\" DataType=\"LREAL\" />";

        private const string Enums =
            "<Enum ID=\"ModeEnum\"><Value StringID=\"MODE_OFF\">0</Value><Value StringID=\"MODE_ON\">1</Value>"
            + "<Value StringID=\"MODE_AUTO\">2</Value></Enum>";

        /// <summary>
        /// Little-endian values in member order; Enabled and Level take no bytes of their own but
        /// read Flags at offset 1, so Speed starts at offset 2.
        /// </summary>
        private static readonly byte[] Data =
        {
            0xFE,                                           // S = -2
            0x51,                                           // Flags: Enabled = bit 0, Level = bits 4 to 6 = 5
            0x32, 0x00,                                     // Speed = 50
            0x01, 0x00,                                     // Mode = 1
            0x14, 0x00,                                     // Secret = 20
            0x78, 0x56, 0x34, 0x12,                         // Count = 0x12345678
            0x00, 0x00, 0xC0, 0x3F,                         // Gain = 1.5
            0xFD, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, // Big = -3
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xD0, 0x3F  // Ratio = 0.25
        };

        private readonly string file = TestHost.WriteDefinition(Members, Enums);

        /// <summary>
        /// Cloned so edits land in the copy and expected buffers can still be built from Data.
        /// </summary>
        private readonly TestHost.Accessor accessor = new TestHost.Accessor { Buffer = (byte[])Data.Clone() };

        private readonly TestHost.ResMgr resMgr = new TestHost.ResMgr();

        private int dirtyCount;

        public DataSourceTests()
        {
            // The fallback texts under LCID -1, which the enum messages show unless the current UI
            // culture has texts of its own.
            resMgr.Texts[-1] = new Dictionary<string, string> { { "MODE_OFF", "Off" }, { "MODE_ON", "On" }, { "MODE_AUTO", "Auto" } };
        }

        private Dictionary<string, IXamlDataSource> Load()
        {
            return TestHost.GetLoader(file).LoadXamlDataSource(file, resMgr, accessor, () => dirtyCount++)
                .ToDictionary(dataSource => dataSource.Name);
        }

        private static string Check(IXamlDataSource dataSource)
        {
            return ((IDataErrorInfo)dataSource)["Value"];
        }

        [Fact]
        public void Read_GivesEachMemberFollowedByItsChildrenAtConsecutiveOffsets()
        {
            // A null dirty action is enough when nothing is edited.
            List<IXamlDataSource> dataSources = TestHost.GetLoader(file).LoadXamlDataSource(file, resMgr, accessor, null).ToList();

            Assert.Equal(new[] { "S", "Flags", "Enabled", "Level", "Speed", "Mode", "Secret", "Count", "Gain", "Big", "Ratio" },
                dataSources.Select(dataSource => dataSource.Name));
            // Each data type reads as its own CLR type: SINT sbyte, BYTE and BITFIELD byte, BIT
            // bool, INT short, UINT and WORD ushort, DINT int, REAL float, LINT long, LREAL
            // double; Level is 5 because bits 4 to 6 of 0x51 are 101.
            Assert.Equal(new object[] { (sbyte)-2, (byte)0x51, true, (byte)5, (short)50, (ushort)1, (ushort)20, 0x12345678, 1.5f, -3L, 0.25 },
                dataSources.Select(dataSource => dataSource.Value));
        }

        [Fact]
        public void Read_ThrowsForAnEmptyOrTooShortBuffer()
        {
            accessor.Buffer = new byte[0];
            Assert.Throws<XamlConfigDataStructException>(() => Load());

            // One byte short already throws, as Ratio needs all eight of its bytes.
            accessor.Buffer = Data.Take(Data.Length - 1).ToArray();
            Assert.Throws<XamlConfigDataStructException>(() => Load());
        }

        [Fact]
        public void Read_EnumDisplaysFollowTheCurrentUICulture()
        {
            resMgr.Texts[1031] = new Dictionary<string, string> { { "MODE_OFF", "Aus" }, { "MODE_ON", "An" }, { "MODE_AUTO", "Automatik" } };
            Dictionary<string, IXamlDataSource> dataSources = Load();
            // 7 is none of 0, 1 and 2, so Check lists the allowed displays.
            dataSources["Mode"].Value = 7;

            CultureInfo culture = CultureInfo.CurrentUICulture;
            try
            {
                // Load ran before this switch, so the displays are looked up when Check runs; the
                // finally puts the culture back for other tests.
                CultureInfo.CurrentUICulture = new CultureInfo(1031);
                Assert.Equal("The value must be one of Aus, An or Automatik.", Check(dataSources["Mode"]));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void Edit_NumberWritesItsBytesOnlyWhenTheValueChanges()
        {
            Dictionary<string, IXamlDataSource> dataSources = Load();
            List<string> changes = new List<string>();
            ((INotifyPropertyChanged)dataSources["Speed"]).PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            // Dirty once here: -2 parses and writes FE FF at offsets 2 and 3; (short)-2 equals the
            // stored value, so nothing is written or raised; fast does not parse and is dropped
            // without an exception. Gain 2.5f then writes 00 00 20 40 at offsets 12 to 15, the
            // second dirty call.
            dataSources["Speed"].Value = "-2";
            dataSources["Speed"].Value = (short)-2;
            dataSources["Speed"].Value = "fast";
            dataSources["Gain"].Value = 2.5f;

            Assert.Equal((short)-2, dataSources["Speed"].Value);
            byte[] expected = (byte[])Data.Clone();
            expected[2] = 0xFE;
            expected[3] = 0xFF;
            expected[14] = 0x20;
            expected[15] = 0x40;
            Assert.Equal(expected, accessor.Buffer);
            // One PropertyChanged, for the one real change of Speed.
            Assert.Equal(new[] { "Value" }, changes);
            Assert.Equal(2, dirtyCount);
        }

        [Fact]
        public void Edit_BitFieldWritesItsBitsAndReadsBack()
        {
            Dictionary<string, IXamlDataSource> dataSources = Load();

            // 0x51 with bits 4 to 6 cleared is 0x01, plus 3 << 4 = 0x30 gives 0x31; the string 3
            // then equals the stored value and counts no dirty call.
            dataSources["Level"].Value = 3;
            dataSources["Level"].Value = "3";

            Assert.Equal((byte)3, dataSources["Level"].Value);
            Assert.Equal(0x31, accessor.Buffer[1]);
            Assert.Equal(1, dirtyCount);

            // 17 is wider than bits 4 to 6: the bits shifted out of the byte are dropped, 1 stays
            dataSources["Level"].Value = 17;

            // 17 << 4 is 0x110; the byte keeps 0x10, so bits 4 to 6 hold 1 and Flags becomes 0x11.
            Assert.Equal((byte)1, dataSources["Level"].Value);
            Assert.Equal(0x11, accessor.Buffer[1]);
        }

        [Fact]
        public void Edit_BitTakesTrueFalseInAnyCaseAndZeroOrOne()
        {
            Dictionary<string, IXamlDataSource> dataSources = Load();
            IXamlDataSource enabled = dataSources["Enabled"];

            // FALSE clears bit 0, 0x51 to 0x50, the first dirty call; 1 sets it again, the second;
            // True finds it set and counts nothing.
            enabled.Value = "FALSE";
            Assert.Equal(false, enabled.Value);
            Assert.Equal(0x50, accessor.Buffer[1]);
            enabled.Value = "1";
            enabled.Value = "True";
            Assert.Equal(true, enabled.Value);
            Assert.Equal(0x51, accessor.Buffer[1]);
            Assert.Equal(2, dirtyCount);
            // A blank string is none of true, false, 0 or 1, and throws instead of being dropped.
            Assert.Throws<XamlConfigDataStructException>(() => enabled.Value = " ");
        }

        [Fact]
        public void Check_ReportsOutOfRangeNumbersAndEnumValuesButNoHiddenMember()
        {
            Dictionary<string, IXamlDataSource> dataSources = Load();

            Assert.Null(Check(dataSources["Speed"]));
            Assert.Null(Check(dataSources["Mode"]));
            // Secret holds 20, above its Max of 10, but is hidden, so it gets no message.
            Assert.Null(Check(dataSources["Secret"]));

            dataSources["Speed"].Value = 150;
            dataSources["Mode"].Value = 7;

            Assert.Equal("The value must be between -100 and 100.", Check(dataSources["Speed"]));
            Assert.Equal("The value must be one of Off, On or Auto.", Check(dataSources["Mode"]));
        }
    }
}
