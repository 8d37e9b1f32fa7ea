using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataTableTests : GameTest
    {
        [Fact]
        public void XmlParseKeysRowsByIdKeepsTheFirstDuplicateAndSkipsBadNumbers()
        {
            Directory.CreateDirectory(Path.Combine(SaveDir, "XmlConfig"));
            File.WriteAllText(Path.Combine(SaveDir, "XmlConfig", "EquipSkillConf.xml"),
                "<root><EquipSkillConf id=\"EQA001\" suitid=\"1\" type=\"2\" pr=\"0.5\" time=\"3\" addval=\"0.2\"/>" +
                "<equipskillconf id=\"EQA002\" suitid=\"x\" type=\"1\" pr=\"0.1\" time=\"0\" addval=\"1\"/>" +
                "<EquipSkillConf id=\"EQA001\" suitid=\"9\" type=\"9\" pr=\"9\" time=\"9\" addval=\"9\"/>" +
                "<Other id=\"EQA003\"/></root>");
            Host.ResourcesRoot = SaveDir;

            var table = new XmlParse<EquipSkillDat>("XmlConfig/EquipSkillConf");
            table.Load();

            Assert.Equal(new[] { "EQA001", "EQA002" }, table.data.Keys);
            Assert.Equal(2, table.data["EQA001"].type);
            Assert.Equal(0.5f, table.data["EQA001"].pr);
            Assert.Equal(0, table.data["EQA002"].suitid);
        }
    }
}
