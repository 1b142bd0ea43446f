using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace _680xAssembler.Tests
{
    public class Asm6800Tests
    {
        [Fact]
        public void BuildWritesRecordsBlocksAndListing()
        {
            TestProject project = new TestProject("main.asm",
                "        ORG  $0100\n" +
                "START   LDAA #$01\n" +
                "        STAA $20\n" +
                "        JMP  START\n" +
                "        END  START\n");
            project.Build6800();

            Assert.Equal(new[] { "S10A0100860197207E010037", "S90100" }, project.Records(".MXT").Take(2).ToArray());
            Assert.Equal(new byte[] { 0x02, 0x01, 0x00, 0x07, 0x86, 0x01, 0x97, 0x20, 0x7E, 0x01, 0x00, 0x16, 0x01, 0x00 }, project.Bytes(".STX"));
            string listing = project.Text(".LST");
            Assert.Contains("00002 0100 86 01", listing);
            Assert.Contains("00004 0104 7E 0100", listing);
            Assert.Contains("No errors", project.Output);
            Assert.Equal("Done", project.Output.Last());
        }
    }
}
