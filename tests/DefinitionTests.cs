/*
 * Writes definitions through TestHost, loads them with the loader it picks, and checks the parsed
 * members and enums, each validation rule, and the listings of names and string IDs. Every
 * validation case puts its member after a BYTE member named Byte, so Target="Byte" resolves. Each
 * broken rule must give error issues that name the member and the file, are logged once each and
 * keep no format placeholders.
 */
using System.IO;
using System.Linq;
using TELVEVIO.CCW.MSP.ConfigDataDef;
using TELVEVIO.CCW.MSP.Validation.Base;
using TELVEVIO.CCW.MSP.XamlConfig.Base;
using Xunit;

namespace TELVEVIO.CCW.MSP.XamlConfig.Tests
{
    public class DefinitionTests
    {
        private const string Enums =
            "<Enum ID=\"ModeEnum\"><Value StringID=\"MODE_OFF\">0</Value><Value StringID=\"MODE_ON\">1</Value></Enum>"
            + "<Enum ID=\"SizeEnum\"><Value StringID=\"SIZE_S\">10</Value></Enum>";

        /// <summary>
        /// Breaks no rule: bit 15 fits the 16-bit WORD Flags, bits 4 to 6 fit too, and Speed's Min
        /// and Max are exactly the SINT range.
        /// </summary>
        private const string SoundMembers =
            "<Member Name=\"Mode\" DataType=\"UINT\" Enum=\"ModeEnum\" />"
            + "<Member Name=\"Flags\" DataType=\"WORD\" Hidden=\"True\" />"
            + "<Member Name=\"Enabled\" DataType=\"BIT\" Target=\"Flags\" BitNumber=\"15\" />"
            + "<Member Name=\"Level\" DataType=\"BITFIELD\" Target=\"Flags\" LowBit=\"4\" HiBit=\"6\" />"
            + "<Member Name=\"Speed\" DataType=\"SINT\" Min=\"-128\" Max=\"127\" />"
            + "<Member Name=\"Gain\" DataType=\"REAL\" Min=\"-1.5\" Max=\"1000000\" />"
            + "<Member Name=\"Total\" DataType=\"ULINT\" />";

        [Fact]
        public void Load_ReadsMembersAndEnumsAndGivesNullForAMissingFile()
        {
            string file = TestHost.WriteDefinition(SoundMembers, Enums);

            ConfigDataDefinition definition = (ConfigDataDefinition)TestHost.GetLoader(file).Load(file);

            Assert.Equal("1.0", definition.Version);
            Member mode = definition.Members[0];
            Assert.Equal(MemberDataType.UINT, mode.DataType);
            Assert.Equal("ModeEnum", mode.Enum);
            // XmlSerializer sets a *Specified flag only when its attribute is present, so an
            // absent BitNumber differs from BitNumber 0.
            Assert.False(mode.HiddenSpecified || mode.MinSpecified || mode.MaxSpecified || mode.BitNumberSpecified);
            Member flags = definition.Members[1];
            Assert.True(flags.HiddenSpecified);
            Assert.Equal(MemberHidden.True, flags.Hidden);
            Member enabled = definition.Members[2];
            Assert.Equal("Flags", enabled.Target);
            Assert.True(enabled.BitNumberSpecified);
            Assert.Equal(15, enabled.BitNumber);
            Assert.False(enabled.LowBitSpecified || enabled.HiBitSpecified);
            Member level = definition.Members[3];
            Assert.True(level.LowBitSpecified && level.HiBitSpecified);
            Assert.Equal(4, level.LowBit);
            Assert.Equal(6, level.HiBit);
            Member gain = definition.Members[5];
            Assert.True(gain.MinSpecified && gain.MaxSpecified);
            // Min and Max are read as decimals, keeping -1.5 exact.
            Assert.Equal(-1.5m, gain.Min);
            Assert.Equal(1000000m, gain.Max);
            Assert.Equal(new[] { "ModeEnum", "SizeEnum" }, definition.Enums.Select(e => e.ID));
            // Enum values are decimals as well, in file order.
            Assert.Equal(new[] { 0m, 1m }, definition.Enums[0].Value.Select(v => v.Value));
            Assert.Equal("SIZE_S", definition.Enums[1].Value[0].StringID);

            // A file that does not exist loads as null rather than throwing.
            Assert.Null(TestHost.GetLoader(file).Load(Path.Combine(Path.GetTempPath(), "no-such-definition.xml")));
        }

        [Fact]
        public void Validate_GivesNoIssueForASoundDefinition()
        {
            string file = TestHost.WriteDefinition(SoundMembers, Enums);
            TestHost.Logger logger = new TestHost.Logger();

            IConfigDataStrucValidator definition = TestHost.GetLoader(file).Load(file);

            Assert.Empty(definition.Validate(logger, file));
            // Validating twice gives the same empty result, and a sound definition logs nothing.
            Assert.Empty(definition.Validate(logger, file));
            Assert.Empty(logger.Errors);
        }

        /// <summary>
        /// Each row gives one added member, the number of issues it must raise, and a text one of
        /// them must contain. LowBit 8 with HiBit 9 on a BYTE target puts both ends outside bits 0
        /// to 7, so that row raises two issues. A BIT or BITFIELD member may not target another BIT
        /// or BITFIELD member. Max 128 lies outside SINT, and Min -1 lies outside UINT.
        /// </summary>
        [Theory]
        // BitNumber: required on BIT, refused elsewhere
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" Target=\"Byte\" />", 1, "needs a BitNumber")]
        [InlineData("<Member Name=\"Bad\" DataType=\"INT\" BitNumber=\"1\" />", 1, "only a BIT member may have a BitNumber")]
        // LowBit and HiBit: required as a pair on BITFIELD, refused elsewhere
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"1\" />", 1, "needs both a LowBit and a HiBit")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" Target=\"Byte\" BitNumber=\"1\" HiBit=\"2\" />", 1, "only a BITFIELD member")]
        // Min and Max: refused on BIT and BITFIELD
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"1\" HiBit=\"2\" Max=\"3\" />", 1, "may have no Min and no Max")]
        // Target: required on BIT and BITFIELD, refused elsewhere, and must name a member
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" BitNumber=\"1\" />", 1, "needs a Target")]
        [InlineData("<Member Name=\"Bad\" DataType=\"DINT\" Target=\"Byte\" />", 1, "only a BIT or BITFIELD member may have a Target")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" Target=\"Nothing\" BitNumber=\"1\" />", 1, "The Target 'Nothing' of member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" Target=\"Bit\" BitNumber=\"1\" /><Member Name=\"Bit\" DataType=\"BIT\" Target=\"Byte\" BitNumber=\"0\" />", 1, "The Target 'Bit' of member 'Bad' in file")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Bit\" LowBit=\"0\" HiBit=\"1\" /><Member Name=\"Bit\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"0\" HiBit=\"1\" />", 1, "is a BIT or BITFIELD member")]
        // Name: one member each
        [InlineData("<Member Name=\"Bad\" DataType=\"INT\" /><Member Name=\"Bad\" DataType=\"BYTE\" />", 1, "The name 'Bad' in file")]
        // Enum: must name a defined enum
        [InlineData("<Member Name=\"Bad\" DataType=\"UINT\" Enum=\"NoEnum\" />", 1, "The Enum 'NoEnum' of member 'Bad'")]
        // bits: must fit the target's width, HiBit not below LowBit
        [InlineData("<Member Name=\"Bad\" DataType=\"BIT\" Target=\"Byte\" BitNumber=\"8\" />", 1, "The BitNumber of the BIT member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"6\" HiBit=\"8\" />", 1, "The HiBit of the BITFIELD member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"8\" HiBit=\"9\" />", 2, "The LowBit of the BITFIELD member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"BITFIELD\" Target=\"Byte\" LowBit=\"5\" HiBit=\"3\" />", 1, "is below its LowBit")]
        // Min and Max: within the data type's range, Min not above Max
        [InlineData("<Member Name=\"Bad\" DataType=\"SINT\" Max=\"128\" />", 1, "The Max of member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"UINT\" Min=\"-1\" />", 1, "The Min of member 'Bad'")]
        [InlineData("<Member Name=\"Bad\" DataType=\"INT\" Min=\"10\" Max=\"5\" />", 1, "is greater than its Max")]
        public void Validate_GivesAnIssueForEachBrokenRule(string member, int count, string description)
        {
            string file = TestHost.WriteDefinition("<Member Name=\"Byte\" DataType=\"BYTE\" />" + member, Enums);
            TestHost.Logger logger = new TestHost.Logger();

            ValidationIssue[] issues = TestHost.GetLoader(file).Load(file).Validate(logger, file).ToArray();

            Assert.Equal(count, issues.Length);
            Assert.Contains(issues, issue => issue.Description.Contains(description));
            foreach (ValidationIssue issue in issues)
            {
                Assert.Equal(ValidationIssueLevel.Error, issue.Level);
                Assert.Equal("Config data structure rule", issue.Title);
                Assert.Contains("'Bad'", issue.Description);
                // Every description names the file the issue came from.
                Assert.Contains(file, issue.Description);
                Assert.EndsWith(".", issue.Description);
                Assert.EndsWith(".", issue.Solution);
                // No '{' is left, so every placeholder of the message text was filled.
                Assert.DoesNotContain("{", issue.Description + issue.Solution);
                Assert.Contains(logger.Errors, error => error.EndsWith(issue.Description));
            }
            // Exactly one logged error per issue.
            Assert.Equal(count, logger.Errors.Count);
        }

        [Fact]
        public void LoadXamlDataSourceName_ListsTheMembersInFileOrder()
        {
            string file = TestHost.WriteDefinition(SoundMembers, Enums);
            // The unclosed element makes this file unreadable as XML.
            string broken = TestHost.WriteDefinition("<Member Name=\"Unclosed\" DataType=\"INT\">");

            Assert.Equal(new[] { "Mode", "Flags", "Enabled", "Level", "Speed", "Gain", "Total" },
                TestHost.GetLoader(file).LoadXamlDataSourceName(file));
            // An unreadable definition gives an empty list of names rather than an exception.
            Assert.Empty(TestHost.GetLoader(file).LoadXamlDataSourceName(broken));
        }

        [Fact]
        public void LoadXamlDataSourceStringID_ListsEveryEnumValueInFileOrder()
        {
            string file = TestHost.WriteDefinition(SoundMembers, Enums);
            string noEnums = TestHost.WriteDefinition("<Member Name=\"Speed\" DataType=\"INT\" />");

            // The string IDs of all enums come as one flat list in file order, used or not: no
            // member refers to SizeEnum.
            Assert.Equal(new[] { "MODE_OFF", "MODE_ON", "SIZE_S" }, TestHost.GetLoader(file).LoadXamlDataSourceStringID(file));
            // A definition without enums gives an empty list.
            Assert.Empty(TestHost.GetLoader(noEnums).LoadXamlDataSourceStringID(noEnums));
        }
    }
}
