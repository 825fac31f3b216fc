/*
 * Writes the design table with MissionDesignContent and checks that ReadDesignContent gets back
 * its four designs with their names and values. It then deletes mdc.xml from the test folder,
 * which is the current directory, and expects the next read to give an empty table.
 */
using System.IO;
using Xunit;

namespace Transformer.Tests
{
    public class MissionDesignContentTests : GameTest
    {
        [Fact]
        public void WrittenTableReadsBackAndAMissingOneIsEmpty()
        {
            MissionDesignContent content = new MissionDesignContent();
            content.WriteDesignContent();
            MissionDesignContent read = content.ReadDesignContent();

            Assert.Equal(4, read.MaxDesign);
            Assert.Equal(new[] { "Child", "Limer", "Tiler", "Joiner" }, new[] { read.Names[1], read.Names[2], read.Names[3], read.Names[4] });
            Assert.Equal(new[] { 6, 6, 6, 9 }, new[] { read.Designs[1], read.Designs[2], read.Designs[3], read.Designs[4] });

            File.Delete(Path.Combine(Folder, "mdc.xml"));
            MissionDesignContent empty = content.ReadDesignContent();

            Assert.Equal(0, empty.MaxDesign);
            Assert.Null(empty.Names[1]);
            Assert.Equal(0, empty.Designs[4]);
        }
    }
}
